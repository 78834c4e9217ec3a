/*
 * Wraps the native SDK's exported functions as static C# methods, each returning the native
 * integer result cast to ECallRetCode (AddClient alone returns its int unchanged). Most operations
 * come in pairs: one overload calls the matching SdkExport entry with no client argument, the
 * other forwards a client_id first. Values coming back from native code land in small
 * zero-initialised locals whose addresses are passed down, then are copied into the caller's ref
 * parameters. Profile and point-cloud fetches receive a pointer and byte count from the native
 * side and pass them to ParseProfileData or ParsePointCloudData only after a success code. None of
 * these methods keeps state of its own between calls.
 */
using System;
using System.Text;

using syranor.fb;

namespace syranor
{
    public partial class SDKInterface
    {
        //--------------------------------------------------------------------
        // Basical
        public static ECallRetCode GetVersion(ref string out_version)
        {
            // Starts at 0 and is overwritten by the native call; the returned status comes only
            // from that call.
            int code = 0;
            // Fixed 1024-entry buffer that the native side writes the version text into;
            // version_length tells it that capacity.
            sbyte[] version = new sbyte[1024];
            // In-out value: it goes down as the buffer capacity of 1024 and, after the call, is
            // used as the number of bytes to decode.
            ulong version_length = 1024;
            //unsafe
            unsafe
            {
            // fixed pins the managed array so the garbage collector cannot move it while native
            // code writes through str; the pointer is only valid inside this block.
            fixed (sbyte* str = &version[0])
            {
                code = SdkExport.GetVersion(str, ref version_length);
            } // end-fixed
            } // end-unsafe

            // Each sbyte is cast unchecked to byte, keeping the bit pattern: -1 becomes 255 and 65
            // stays 65, so bytes above 127 survive for decoding.
            byte[] version_bytes = Array.ConvertAll(version, a => (byte)a);
            // Decodes only the first version_length bytes with Encoding.Default, which is the
            // system ANSI code page on .NET Framework and UTF-8 on .NET Core and later; a length
            // above 1024 makes GetString throw ArgumentOutOfRangeException, and the string is
            // built whatever code holds.
            out_version = Encoding.Default.GetString(version_bytes, 0, (int)version_length);
            // Casting an int to the enum never throws; a value with no matching ECallRetCode
            // member passes through as a raw number.
            return (ECallRetCode) code;
        }



        //--------------------------------------------------------------------
        // Ethernet initialization

        public static ECallRetCode InitSoftControlAndDataRecClient(string ip_address, EPointCloudConfigOpt pc_config)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;
            // ip_address and pc_config go straight through with no checks here, so an empty or
            // malformed address is left for the native side to report.
            int code = SdkExport.InitSoftControlAndDataRecClient(ip_address, pc_config);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// seconds is a byte, so the wait value handed down ranges from 0 to 255.
        /// </summary>
        public static ECallRetCode WaitClientConnectServer(byte seconds, ref bool out_connected)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            // Starts at 0 so out_connected reads false if the native call leaves it unwritten.
            byte valid_connected = 0;

            //unsafe
            unsafe
            {
                // valid_connected is a stack local, so its address can be taken without a fixed
                // block.
                byte* p_valid_connected = &valid_connected;
                int code = SdkExport.WaitClientConnectServer(seconds, p_valid_connected);
                // Convert.ToBoolean(byte) treats any nonzero value as true, so 1 and 2 both give
                // true; the IsInvalid and TryGetCmdExcNotifyState wrappers instead test for
                // exactly 1.
                out_connected = Convert.ToBoolean(valid_connected);
                // out_connected has already been written at this point, whatever code the native
                // call returned.
                flag = (ECallRetCode)code;
            } // end-unsafe

            return flag;
        }

        /**@brief 重连服务端
         */
        public static ECallRetCode ReconnectToServer()
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;
            int code = SdkExport.ReconnectToServer();
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// The client_id overload forwards the id as the first argument to the matching SdkExport
        /// call; the same pairing repeats for the scan, frame, job, trigger and mode wrappers
        /// below.
        /// </summary>
        public static ECallRetCode ReconnectToServer(int client_id)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;
            int code = SdkExport.ReconnectToServer(client_id);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// Yields two values, a connected flag and a 64-bit state code; both locals start at zero,
        /// so they read false and 0 if the native call writes nothing.
        /// </summary>
        public static ECallRetCode GetConnectState(ref bool out_connected, ref ulong state_code)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            byte valid_connected = 0;
            ulong connect_state = 0;

            //unsafe
            unsafe
            {
                byte* p_valid_connected = &valid_connected;
                ulong* p_connect_state = &connect_state;
                int code = SdkExport.GetConnectState(p_valid_connected, p_connect_state);
                out_connected = Convert.ToBoolean(valid_connected);
                // The state code is copied as a raw ulong with no decoding or masking here.
                state_code = connect_state;
                flag = (ECallRetCode)code;
            } // end-unsafe

            return flag;
        }

        /// <summary>
        /// Per-client variant of the state query with the same zero-initialised outputs and the
        /// same nonzero-is-true rule for out_connected.
        /// </summary>
        public static ECallRetCode GetConnectState(int client_id, ref bool out_connected, ref ulong state_code)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            byte valid_connected = 0;
            ulong connect_state = 0;

            //unsafe
            unsafe
            {
                byte* p_valid_connected = &valid_connected;
                ulong* p_connect_state = &connect_state;
                int code = SdkExport.GetConnectState(client_id, p_valid_connected, p_connect_state);
                out_connected = Convert.ToBoolean(valid_connected);
                state_code = connect_state;
                flag = (ECallRetCode)code;
            } // end-unsafe

            return flag;
        }

        /// <summary>
        /// Unlike every other wrapper here, the native int is returned as is rather than cast to
        /// ECallRetCode; callers that omit the ports get 10061, 10062 and 10063.
        /// </summary>
        public static int AddClient(string ip_address, EPointCloudConfigOpt pc_config, ushort control_port = 10061, ushort data_port = 10062, ushort notify_port = 10063)
        {
            return SdkExport.AddClient(ip_address, pc_config, control_port, data_port, notify_port);
        }

        /**@brief 校验客户端与服务端的连接是否成功
         * @return out_connected true: 连接成功; false: 未连接成功
         */
        public static ECallRetCode WaitConnected(int client_id, byte seconds, ref bool out_connected)
        {
            // Per-client wait: seconds is again limited to 0–255 by its byte type, and
            // out_connected follows the nonzero-is-true conversion.
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            byte valid_connected = 0;

            //unsafe
            unsafe
            {
                byte* p_valid_connected = &valid_connected;
                int code = SdkExport.WaitConnected(client_id, seconds, p_valid_connected);
                out_connected = Convert.ToBoolean(valid_connected);
                flag = (ECallRetCode)code;
            } // end-unsafe

            return flag;
        }

        /// <summary>
        /// usecs goes to the native call unchanged; data is touched only when the fetch reports
        /// RET_ERR_SUCCESS, so on any other code the caller's FrameProfiles keeps its previous
        /// contents.
        /// </summary>
        public static unsafe ECallRetCode TryGetProfile(int usecs, ref FrameProfiles data)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            // The native call supplies both the pointer and the byte count. This wrapper never
            // frees data_profile; ParseProfileData reads from it and hands it back.
            sbyte* data_profile = null;
            ulong data_profile_size = 0;

            // &data_profile passes the address of the local pointer so the native side can point
            // it at its own buffer, while data_profile_size receives the byte count by ref.
            int code = SdkExport.TryGetProfileData(usecs, &data_profile, ref data_profile_size);
            flag = (ECallRetCode)code;

            if (flag == ECallRetCode.RET_ERR_SUCCESS)
            {
                // The parse result replaces the fetch code, so a parse failure is reported even
                // though the native fetch succeeded.
                flag = ParseProfileData(ref data, data_profile, data_profile_size);
            } // end-if

            return flag;
        }

        /// <summary>
        /// Same fetch-then-parse flow for one client; the pointer and size again come from the
        /// native side and are parsed only on success.
        /// </summary>
        public static unsafe ECallRetCode TryGetProfile(int client_id, int usecs, ref FrameProfiles data)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            sbyte* data_profile = null;
            ulong data_profile_size = 0;

            int code = SdkExport.TryGetProfileData(client_id, usecs, &data_profile, ref data_profile_size);
            flag = (ECallRetCode)code;

            if (flag == ECallRetCode.RET_ERR_SUCCESS)
            {
                flag = ParseProfileData(ref data, data_profile, data_profile_size);
            } // end-if

            return flag;
        }

        /// <summary>
        /// Asks the native side whether value is an invalid profile value; result is true only when
        /// the reply byte is exactly 1, so a reply of 2 gives false, and a byte left unwritten
        /// stays 0 and gives false.
        /// </summary>
        public static ECallRetCode IsInvalidValueInProfile(double value, ref bool result)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            byte res = 0;

            //unsafe
            unsafe
            {
                byte* p_res = &res;
                int code = SdkExport.IsInvalidValueInProfile(value, p_res);
                result = res == 1;
                flag = (ECallRetCode)code;
            } // end-unsafe

            return flag;
        }

        public static unsafe ECallRetCode TryGetPointCloud(int usecs, ref FramePointClouds data)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            // Same flow as TryGetProfile: pointer and size come from the native side, the data is
            // parsed only on success, and ParsePointCloudData hands it back.
            sbyte* data_point_cloud = null;
            ulong data_point_cloud_size = 0;

            int code = SdkExport.TryGetPointCloudData(usecs, &data_point_cloud, ref data_point_cloud_size);
            flag = (ECallRetCode)code;

            // On any code other than RET_ERR_SUCCESS the caller's FramePointClouds is left
            // untouched and the native code is returned.
            if (flag == ECallRetCode.RET_ERR_SUCCESS)
            {
                flag = ParsePointCloudData(ref data, data_point_cloud, data_point_cloud_size);
            } // end-if

            return flag;
        }

        /// <summary>
        /// Per-client point-cloud fetch; usecs comes after client_id, and the parse result replaces
        /// the fetch code on success.
        /// </summary>
        public static unsafe ECallRetCode TryGetPointCloud(int client_id, int usecs, ref FramePointClouds data)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            sbyte* data_point_cloud = null;
            ulong data_point_cloud_size = 0;

            int code = SdkExport.TryGetPointCloudData(client_id, usecs, &data_point_cloud, ref data_point_cloud_size);
            flag = (ECallRetCode)code;

            if (flag == ECallRetCode.RET_ERR_SUCCESS)
            {
                flag = ParsePointCloudData(ref data, data_point_cloud, data_point_cloud_size);
            } // end-if

            return flag;
        }

        /// <summary>
        /// UInt16 counterpart of the invalid-value test for point-cloud values, with the same
        /// exactly-1 rule and zero default.
        /// </summary>
        public static ECallRetCode IsInvalidUint16TValueInPointCloud(UInt16 value, ref bool result)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            byte res = 0;

            //unsafe
            unsafe
            {
                byte* p_res = &res;
                int code = SdkExport.IsInvalidUint16TValueInPointCloud(value, p_res);
                result = res == 1;
                flag = (ECallRetCode)code;
            } // end-unsafe

            return flag;
        }

        /// <summary>
        /// Double counterpart of the point-cloud invalid-value test; NaN or infinities are
        /// forwarded like any other double.
        /// </summary>
        public static ECallRetCode IsInvalidDoubleValueInPointCloud(double value, ref bool result)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            byte res = 0;

            //unsafe
            unsafe
            {
                byte* p_res = &res;
                int code = SdkExport.IsInvalidDoubleValueInPointCloud(value, p_res);
                result = res == 1;
                flag = (ECallRetCode)code;
            } // end-unsafe

            return flag;
        }

        /// <summary>
        /// Pure pass-through; this class does not track whether scanning is running, so repeated
        /// StartScan or StopScan calls all reach the native side.
        /// </summary>
        public static ECallRetCode StartScan()
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.StartScan();
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode StartScan(int client_id)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.StartScan(client_id);
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode StopScan()
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.StopScan();
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode StopScan(int client_id)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.StopScan(client_id);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// FramePeriodStart and FramePeriodEnd are independent calls; nothing here checks that a
        /// start is matched by an end.
        /// </summary>
        public static ECallRetCode FramePeriodStart()
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.FramePeriodStart();
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode FramePeriodStart(int client_id)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.FramePeriodStart(client_id);
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode FramePeriodEnd()
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.FramePeriodEnd();
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode FramePeriodEnd(int client_id)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.FramePeriodEnd(client_id);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// index is unsigned and unchecked here, so any value from 0 to uint.MaxValue is forwarded.
        /// </summary>
        public static ECallRetCode SwitchJobByIndex(uint index)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SwitchJobByIndex(index);
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode SwitchJobByIndex(int client_id, uint index)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SwitchJobByIndex(client_id, index);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// Only a per-client form exists for the soft trigger, the reboot, exposure, laser,
        /// IO-signal and ROI calls.
        /// </summary>
        public static ECallRetCode ExcSoftTrigger(int client_id)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.ExcSoftTrigger(client_id);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// pc_len is forwarded as given; zero or negative lengths are not rejected here.
        /// </summary>
        public static ECallRetCode SetPointCloudLength(double pc_len)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetPointCloudLength(pc_len);
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode SetPointCloudLength(int client_id, double pc_len)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetPointCloudLength(client_id, pc_len);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// enable is an int rather than a bool, so values other than 0 and 1 reach the native side
        /// unchanged.
        /// </summary>
        public static ECallRetCode SetExtTrigger(int enable)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetExtTrigger(enable);
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode SetExtTrigger(int client_id, int enable)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetExtTrigger(client_id, enable);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// scan_mode is a raw int, not an enum, so no value range is enforced on the managed side.
        /// </summary>
        public static ECallRetCode SetScanMode(int scan_mode)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetScanMode(scan_mode);
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode SetScanMode(int client_id, int scan_mode)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetScanMode(client_id, scan_mode);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// scan_fps is forwarded as a float with no range check, so 0 or negative rates reach the
        /// native call.
        /// </summary>
        public static ECallRetCode SetScanFps(float scan_fps)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetScanFps(scan_fps);
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode SetScanFps(int client_id, float scan_fps)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetScanFps(client_id, scan_fps);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// trigger_source is a raw int with no validation here.
        /// </summary>
        public static ECallRetCode SetTriggerSource(int trigger_source)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetTriggerSource(trigger_source);
            flag = (ECallRetCode)code;

            return flag;
        }

        public static ECallRetCode SetTriggerSource(int client_id, int trigger_source)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetTriggerSource(client_id, trigger_source);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// Returns the status of the reboot request itself.
        /// </summary>
        public static ECallRetCode RebootSensor(int client_id)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.RebootSensor(client_id);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// exposure_value is passed as an unsigned 32-bit number without scaling.
        /// </summary>
        public static ECallRetCode SetCameraExposure(int client_id, UInt32 exposure_value)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetCameraExposure(client_id, exposure_value);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// laser_state is a byte, so values 0 to 255 are accepted and forwarded.
        /// </summary>
        public static ECallRetCode SetLaserState(int client_id, byte laser_state)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetLaserState(client_id, laser_state);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// channel is a byte forwarded unchanged; no channel range is checked here.
        /// </summary>
        public static ECallRetCode TriggerIoLevelSignal(int client_id, byte channel)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.TriggerIoLevelSignal(client_id, channel);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// The four doubles share one type, so swapping range and start arguments would still
        /// compile; the order client_id, type, range_x, range_z, start_x, start_z must match the
        /// SdkExport declaration.
        /// </summary>
        public static ECallRetCode SetScanRoi(
            int client_id,
            int type,
            double range_x,
            double range_z,
            double start_x,
            double start_z)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            int code = SdkExport.SetScanRoi(client_id, type, range_x, range_z, start_x, start_z);
            flag = (ECallRetCode)code;

            return flag;
        }

        /// <summary>
        /// usecs comes last here, unlike the profile and point-cloud fetches; result is true only
        /// when the native reply byte is exactly 1, and a byte left unwritten stays 0 and gives
        /// false.
        /// </summary>
        public static ECallRetCode TryGetCmdExcNotifyState(ECmdExcType cmd_type, ref bool result, int usecs)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            byte res = 0;
            //unsafe
            unsafe
            {
                byte* p_res = &res;
                int code = SdkExport.TryGetCmdExcNotifyState(cmd_type, p_res, usecs);
                result = res == 1;
                flag = (ECallRetCode)code;
            } // end-unsafe

            return flag;
        }

        /// <summary>
        /// Per-client variant with client_id first, then cmd_type, the result pointer and usecs,
        /// following the same exactly-1 rule.
        /// </summary>
        public static ECallRetCode TryGetCmdExcNotifyState(int client_id, ECmdExcType cmd_type, ref bool result, int usecs)
        {
            ECallRetCode flag = ECallRetCode.RET_ERR_SUCCESS;

            byte res = 0;
            //unsafe
            unsafe
            {
                byte* p_res = &res;
                int code = SdkExport.TryGetCmdExcNotifyState(client_id, cmd_type, p_res, usecs);
                result = res == 1;
                flag = (ECallRetCode)code;
            } // end-unsafe

            return flag;
        }

        /// <summary>
        /// Returns a single status and keeps no record here of whether initialisation had happened.
        /// </summary>
        public static ECallRetCode UnInitSoftControlAndDataRecClient()
        {
            int code = SdkExport.UnInitSoftControlAndDataRecClient();
            ECallRetCode flag = (ECallRetCode)code;
            return flag;
        }

        /// <summary>
        /// Removes one client by id; an unknown id is left for the native side to report through
        /// the returned code.
        /// </summary>
        public static ECallRetCode RemoveClient(int client_id)
        {
            int code = SdkExport.RemoveClient(client_id);
            ECallRetCode flag = (ECallRetCode)code;
            return flag;
        }   

        /// <summary>
        /// Clears all clients in one native call and returns its status unchanged.
        /// </summary>
        public static ECallRetCode ClearClients()
        {
            int code = SdkExport.ClearClients();
            ECallRetCode flag = (ECallRetCode)code;
            return flag;
        }   
    }
}
