/*
 * Declares the managed entry points into a native profilometer SDK library. Each one is bound by
 * P/Invoke with the cdecl calling convention and an explicit native symbol name. Many operations
 * come in two forms: one without a client id, and a same-named overload that takes an int client
 * id and binds to the matching "_by_id" export. Data fetches hand back a native buffer pointer
 * through a double pointer, together with a size passed by reference. Every call returns the
 * native int result unchanged, so callers must inspect it themselves.
 */
using System;
using System.Runtime.InteropServices;

namespace syranor
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly. It holds only static
    /// extern declarations and the library name constant.
    /// </summary>
    class SdkExport
    {
        /// <summary>
        /// The caller supplies the buffer. data_size is passed by reference as a pointer to a
        /// 64-bit value, so the native side can both read the value given and overwrite it.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_version")]
        unsafe public static extern int GetVersion(sbyte * buffer_ptr, ref UInt64 data_size);
        /// <summary>
        /// The IP string is copied into a native null-terminated string for the duration of the
        /// call, and the enum is passed as its underlying integer type.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "init_soft_control_and_data_rec_client")]
        public static extern int InitSoftControlAndDataRecClient(string ip_address, EPointCloudConfigOpt pc_config);
        /// <summary>
        /// Because seconds is a byte, the wait can be at most 255. connected must point to a
        /// writable byte that the native side fills: for example, in an unsafe block declare byte c
        /// and call WaitClientConnectServer(5, &amp;c), after which c holds the flag.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "wait_client_connect_server")]
        unsafe public static extern int WaitClientConnectServer(byte seconds, byte * connected);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "reconnect_to_server")]
        public static extern int ReconnectToServer();
        /// <summary>
        /// Shares its name with the declaration above. C# picks this overload when an int id is
        /// passed, and EntryPoint maps it to a separate native symbol; every _by_id pair below is
        /// bound the same way.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "reconnect_to_server_by_id")]
        public static extern int ReconnectToServer(int client_id);
        /// <summary>
        /// Both outputs are raw pointers, so the caller passes the addresses of locals. connected
        /// receives a one-byte flag and state_code receives an unsigned 64-bit code.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_connect_state")]
        unsafe public static extern int GetConnectState(byte * connected, UInt64* state_code);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_connect_state_by_id")]
        unsafe public static extern int GetConnectState(int client_id,byte * connected, UInt64* state_code);
        /// <summary>
        /// Unlike InitSoftControlAndDataRecClient, this takes explicit control, data and notify
        /// ports, each an unsigned 16-bit value from 0 to 65535.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "add_client")]
        public static extern int AddClient(string ip_address, EPointCloudConfigOpt pc_config, UInt16 control_port, UInt16 data_port, UInt16 notify_port);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "wait_connected")]
        unsafe public static extern int WaitConnected(int client_id, byte seconds, byte * connected);
        /// <summary>
        /// buf is the address of a caller-side sbyte* local that the native side sets to a buffer
        /// pointer, and buf_size receives its length. usecs is an int that comes before the buffer
        /// arguments, and the same layout repeats in the profile and point cloud fetches.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "try_get_image_data_by_id")]
        unsafe public static extern int TryGetImageData(int client_id, int usecs, sbyte **buf, ref UInt64 buf_size);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "try_get_profile_data")]
        unsafe public static extern int TryGetProfileData(int usecs, sbyte** buf, ref UInt64 buf_size);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "try_get_profile_data_by_id")]
        unsafe public static extern int TryGetProfileData(int client_id, int usecs, sbyte** buf, ref UInt64 buf_size);
        /// <summary>
        /// The answer comes back through the byte pointer rather than the int return. The tested
        /// value is passed by value as a 64-bit double.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "is_invalid_value_in_profile")]
        unsafe public static extern int IsInvalidValueInProfile(double value, byte* result);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "try_get_point_cloud_data")]
        unsafe public static extern int TryGetPointCloudData(int usecs, sbyte** buf, ref UInt64 buf_size);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "try_get_point_cloud_data_by_id")]
        unsafe public static extern int TryGetPointCloudData(int client_id, int usecs, sbyte** buf, ref UInt64 buf_size);
        /// <summary>
        /// There are separate exports for ushort and double values, so pick the one matching the
        /// type of the value being tested; the answer again arrives through the byte pointer.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "is_invalid_uint16_t_value_in_point_cloud")]
        unsafe public static extern int IsInvalidUint16TValueInPointCloud(ushort value, byte* result);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "is_invalid_double_value_in_point_cloud")]
        unsafe public static extern int IsInvalidDoubleValueInPointCloud(double value, byte* result);
        /// <summary>
        /// Takes the pointer itself, not the sbyte** that the fetch calls use, so pass the value
        /// the fetch wrote into your local, not that local's address.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "free_data_memory")]
        unsafe public static extern int FreeDataMemory(sbyte* buf);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "start_scan")]
        public static extern int StartScan();
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint ="start_scan_by_id")]
        public static extern int StartScan(int client_id);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "stop_scan")]
        public static extern int StopScan();
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl,EntryPoint = "stop_scan_by_id")]
        public static extern int StopScan(int client_id);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "frame_period_start")]
        public static extern int FramePeriodStart();
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "frame_period_start_by_id")]
        public static extern int FramePeriodStart(int client_id);
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "frame_period_end")]
        public static extern int FramePeriodEnd();
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "frame_period_end_by_id")]
        public static extern int FramePeriodEnd(int client_id);
        /// <summary>
        /// job_index is an unsigned 32-bit value, so a negative int cannot be passed without an
        /// explicit cast.
        /// </summary>
        [DllImport(dllPath,CallingConvention = CallingConvention.Cdecl, EntryPoint = "switch_job_by_index")]
        public static extern int SwitchJobByIndex(UInt32 job_index);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "switch_job_by_index_by_id")]
        public static extern int SwitchJobByIndex(int client_id,UInt32 job_index);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "exc_soft_trigger_by_id")]
        public static extern int ExcSoftTrigger(int client_id);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_point_cloud_length")]
        public static extern int SetPointCloudLength(double pc_len);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_point_cloud_length_by_id")]
        public static extern int SetPointCloudLength(int client_id,double pc_len);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_ext_trigger")]
        public static extern int SetExtTrigger(int enable);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_ext_trigger_by_id")]
        public static extern int SetExtTrigger(int client_id,int enable);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_scan_mode")]
        public static extern int SetScanMode(int scan_mode);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_scan_mode_by_id")]
        public static extern int SetScanMode(int client_id,int scan_mode);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_scan_fps")]
        public static extern int SetScanFps(float scan_fps);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_scan_fps_by_id")]
        public static extern int SetScanFps(int client_id,float scan_fps);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_trigger_source")]
        public static extern int SetTriggerSource(int trigger_source);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_trigger_source_by_id")]
        public static extern int SetTriggerSource(int client_id,int trigger_source);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "reboot_sensor_by_id")]
        public static extern int RebootSensor(int client_id);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_camera_exposure_by_id")]
        public static extern int SetCameraExposure(int client_id, UInt32 exposure_value);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_laser_state_by_id")]
        public static extern int SetLaserState(int client_id, byte laser_state);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "trigger_io_level_signal_by_id")]
        public static extern int TriggerIoLevelSignal(int client_id, byte channel);
        /// <summary>
        /// type and the four doubles reach the native side in declaration order. Swapping the range
        /// and start arguments would still compile but would send different values.
        /// </summary>
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_scan_roi_by_id")]
        public static extern int SetScanRoi(int client_id, int type, double range_x, double range_z, double start_x, double start_z);
        /// <summary>
        /// Here usecs is the last parameter, unlike the try_get data calls where it precedes the
        /// buffer. The enum is passed as its underlying integer, and the answer is written through
        /// result.
        /// </summary>
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "try_get_cmd_exc_notify_state")]
        unsafe public static extern int TryGetCmdExcNotifyState(ECmdExcType cmd_type, byte* result, int usecs);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "try_get_cmd_exc_notify_state_by_id")]
        unsafe public static extern int TryGetCmdExcNotifyState(int client_id,ECmdExcType cmd_type, byte* result, int usecs);
        /// <summary>
        /// Nothing in this class enforces call order, so the caller must sequence initialisation,
        /// use and this teardown itself.
        /// </summary>
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "un_init_soft_control_and_data_rec_client")]
        public static extern int UnInitSoftControlAndDataRecClient();
        /// <summary>
        /// Takes the same int id as the _by_id overloads above.
        /// </summary>
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "remove_client")]
        public static extern int RemoveClient(int client_id);
        [DllImport(dllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "clear_clients")]
        public static extern int ClearClients();
        /// <summary>
        /// No file extension is given, so the runtime's library probing adds the platform suffix
        /// and searches its standard locations. The value must be const because attribute arguments
        /// have to be compile-time constants, and it may appear after its uses because C# member
        /// order does not matter.
        /// </summary>
        const string dllPath = "syranor-profilometer_sdk-d";
    }
}
