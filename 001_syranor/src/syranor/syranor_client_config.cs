/*
 * Enumerations for call results, command kinds and point-cloud option flags.
 */
namespace syranor
{
    /// <summary>
    /// Zero means success, and failures are negative codes counting down from -1001.
    /// </summary>
    public enum ECallRetCode
    {
        RET_ERR_SUCCESS = 0,
        RET_ERR_ERROR = -1001,
        RET_ERR_INVALID_PARAMETER = -1002,
        RET_ERR_BUFFER_TOO_SMALL = -1003,
    }

    public enum ECmdExcType
    {
        SCAN_STATE_CONTROL = 0,
        CMD_FRAME_PERIOD_CONTROL = 1,
        SOFT_CONTROL = 2,
        SWITCH_JOB = 3,
        CAMERA_EXPOSURE = 4,
        LASER_STATE = 5,
        IO_LEVEL_SIGNAL_TRIGGER = 6,
        POINT_CLOUD_LENGTH_SETTING = 7,
        EXT_TRIGGER_SETTING = 8,
        SCAN_MODE_SETTING = 9,
        SCAN_FPS_SETTING = 10,
        TRIGGER_SOURCE_SETTING = 11,
        SCAN_ROI_SETTING = 12,
    }

    public enum EPointCloudConfigOpt
    {
        NONE = 0,
        UINT8TO_REAL_DATA = (0x1 << 1),
        /// <summary>
        /// These evaluate to 6 and 10, and both include the value-2 flag, so choosing either mesh
        /// option also turns on the uint8-to-real conversion.
        /// </summary>
        GEN_MESH_FACE_INFO = (0x1 << 2) | UINT8TO_REAL_DATA,
        GEN_MESH_VERTEX_SET_INFO = (0x1 << 3) | UINT8TO_REAL_DATA,
    }
}
