/*
 * Binds the C functions exported by the native library named in dllPath and exposes each one as a
 * static C# method. Each wrapper forwards its arguments to a single extern in __Internal and
 * returns the native int unchanged. None of the wrappers checks that value or throws, so callers
 * must handle status codes themselves. Most operations come in overload pairs: the form without an
 * id calls the plain export, and the form with a leading client_id calls the matching *_by_id
 * export. Pointer and ref parameters are slots that native code writes through, and ref sizes are
 * pinned with fixed only for the length of the call.
 */
using System;
using System.Runtime.InteropServices;

namespace syranor
{
    /// <summary>
    /// Every member is static and the only field is a compile-time constant, so no managed state is
    /// shared between calls; whatever persists between calls lives on the native side.
    /// </summary>
    internal class SdkExport
    {
        /// <summary>
        /// Has no extension or prefix. DllImport probing adds the platform-specific file name
        /// forms, so one constant works on Windows and Unix-like systems as long as the native file
        /// is named to match.
        /// </summary>
        private const string dllPath = "syranor-profilometer_sdk";

        /// <summary>
        /// Has no fields and serves only as a container for the raw extern declarations. The public
        /// static methods below are the path the rest of this class uses to reach them.
        /// </summary>
        public struct __Internal
        {
            /// <summary>
            /// Cdecl must match how the native exports were built; a mismatch unbalances the stack
            /// on 32-bit x86. SuppressUnmanagedCodeSecurity skips the per-call unmanaged-code
            /// permission stack walk on .NET Framework and is ignored on .NET Core and later. Here
            /// both buffer_ptr and data_size are raw pointers supplied by the caller.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int get_version(global::System.SByte* buffer_ptr, ulong* data_size);

            /// <summary>
            /// LPStr marshalling copies ip_address into a null-terminated ANSI char buffer that
            /// lives only for the call, so characters outside the ANSI code page may be changed.
            /// pc_config crosses the boundary as the enum's underlying integer, so its width must
            /// match the native enum.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int init_soft_control_and_data_rec_client([MarshalAs(UnmanagedType.LPStr)] string ip_address, global::syranor.EPointCloudConfigOpt pc_config);

            /// <summary>
            /// Each port is a ushort, matching a 16-bit unsigned native parameter, so values
            /// outside 0–65535 cannot be expressed here.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int add_client([MarshalAs(UnmanagedType.LPStr)] string ip_address, global::syranor.EPointCloudConfigOpt pc_config, ushort control_port, ushort data_port, ushort notify_port);

            /// <summary>
            /// Because seconds is a byte, the wait cannot exceed 255. connected must point to
            /// memory that does not move until the call returns.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int wait_client_connect_server(byte seconds, byte* connected);

            /// <summary>
            /// Per-client form of the wait above; it takes the same byte-limited seconds and the
            /// same written-through connected pointer.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int wait_connected(int client_id, byte seconds, byte* connected);

            /// <summary>
            /// No arguments and an int status, the same shape as the other plain exports that have
            /// a *_by_id twin.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int reconnect_to_server();

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int reconnect_to_server_by_id(int client_id);

            /// <summary>
            /// Two separate out-slots: connected is a byte and state_code a 64-bit unsigned value,
            /// so the native side must write exactly those widths.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int get_connect_state(byte* connected, ulong* state_code);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int get_connect_state_by_id(int client_id, byte* connected, ulong* state_code);

            /// <summary>
            /// buf is the address of the caller's pointer variable, which the native call can
            /// overwrite with an address of its own. buf_size is a separate 64-bit slot the native
            /// side can also write.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int try_get_image_data_by_id(int client_id, int usecs, global::System.SByte** buf, ulong* buf_size);

            /// <summary>
            /// Same pointer-to-pointer pattern as above; usecs comes before buf and is forwarded as
            /// a plain int.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int try_get_profile_data(int usecs, global::System.SByte** buf, ulong* buf_size);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int try_get_profile_data_by_id(int client_id, int usecs, global::System.SByte** buf, ulong* buf_size);

            /// <summary>
            /// Gives two independent outcomes. The int return is the call's status, and the test's
            /// answer is written through result, so a zero return says nothing about the byte.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int is_invalid_value_in_profile(double value, byte* result);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int try_get_point_cloud_data(int usecs, global::System.SByte** buf, ulong* buf_size);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int try_get_point_cloud_data_by_id(int client_id, int usecs, global::System.SByte** buf, ulong* buf_size);

            /// <summary>
            /// This check and the next differ only in the value's type, 16-bit unsigned versus
            /// double. The caller must choose the one that matches the element type it is testing.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int is_invalid_uint16_t_value_in_point_cloud(ushort value, byte* result);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int is_invalid_double_value_in_point_cloud(double value, byte* result);

            /// <summary>
            /// Takes the pointer's value, not its address, so the caller's pointer variable still
            /// holds the same address after this returns.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int free_data_memory(global::System.SByte* buf);

            /// <summary>
            /// Plain and per-client scan start and stop follow the same no-id and client_id split
            /// as the rest of the table.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int start_scan();

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int start_scan_by_id(int client_id);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int stop_scan();

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int stop_scan_by_id(int client_id);

            /// <summary>
            /// Frame period start and end come in the same plain and per-client pairs.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int frame_period_start();

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int frame_period_start_by_id(int client_id);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int frame_period_end();

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int frame_period_end_by_id(int client_id);

            /// <summary>
            /// job_index is unsigned, so a negative index cannot be passed; the caller must convert
            /// it first.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int switch_job_by_index(uint job_index);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int switch_job_by_index_by_id(int client_id, uint job_index);

            /// <summary>
            /// Exported only in the per-client form; no plain soft-trigger export is declared.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int exc_soft_trigger_by_id(int client_id);

            /// <summary>
            /// pc_len crosses as a 64-bit double.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_point_cloud_length(double pc_len);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_point_cloud_length_by_id(int client_id, double pc_len);

            /// <summary>
            /// enable is a C-style int flag, not a bool, so any int value reaches native code
            /// unchanged.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_ext_trigger(int enable);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_ext_trigger_by_id(int client_id, int enable);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_scan_mode(int scan_mode);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_scan_mode_by_id(int client_id, int scan_mode);

            /// <summary>
            /// scan_fps is a 32-bit float, so double values must be narrowed by the caller, which
            /// can lose precision.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_scan_fps(float scan_fps);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_scan_fps_by_id(int client_id, float scan_fps);

            /// <summary>
            /// trigger_source is a raw int with no enum type, so no range is enforced on the
            /// managed side.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_trigger_source(int trigger_source);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_trigger_source_by_id(int client_id, int trigger_source);

            /// <summary>
            /// From here through set_scan_roi_by_id, every export is declared only in its
            /// per-client form.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int reboot_sensor_by_id(int client_id);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_camera_exposure_by_id(int client_id, uint exposure_value);

            /// <summary>
            /// laser_state and channel are single bytes, so only 0–255 can be sent.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_laser_state_by_id(int client_id, byte laser_state);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int trigger_io_level_signal_by_id(int client_id, byte channel);

            /// <summary>
            /// The six arguments are passed by value in a fixed positional order, range_x, range_z,
            /// start_x, start_z; swapped doubles still compile, so the order must be kept.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int set_scan_roi_by_id(int client_id, int type, double range_x, double range_z, double start_x, double start_z);

            /// <summary>
            /// Here result comes before usecs, unlike the try_get_*_data exports where usecs
            /// precedes the buffer arguments. Argument order must follow each declaration.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int try_get_cmd_exc_notify_state(global::syranor.ECmdExcType cmd_type, byte* result, int usecs);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe int try_get_cmd_exc_notify_state_by_id(int client_id, global::syranor.ECmdExcType cmd_type, byte* result, int usecs);

            /// <summary>
            /// Counterpart of init_soft_control_and_data_rec_client; like all the exports it takes
            /// and returns plain ints.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int un_init_soft_control_and_data_rec_client();

            /// <summary>
            /// Per-client and whole-list removal both take no pointers and return only a status.
            /// </summary>
            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int remove_client(int client_id);

            [DllImport(dllPath, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int clear_clients();
        }

        /// <summary>
        /// A null ip_address reaches native code as a null char pointer, because LPStr marshalling
        /// maps null to null.
        /// </summary>
        public static int InitSoftControlAndDataRecClient(string ip_address, EPointCloudConfigOpt pc_config)
        {
            return __Internal.init_soft_control_and_data_rec_client(ip_address, pc_config);
        }

        /// <summary>
        /// fixed pins data_size because the ref may point into a heap object that the garbage
        /// collector could move. The pointer is valid only inside the block, so native code must
        /// not keep it after returning.
        /// </summary>
        public static unsafe int GetVersion(SByte* buffer_ptr, ref UInt64 data_size)
        {
            fixed (ulong* p_data_size = &data_size)
            {
                return __Internal.get_version(buffer_ptr, p_data_size);
            }
        }

        /// <summary>
        /// The pointer is passed through without pinning. If the target byte lives in a heap
        /// object, the caller must pin it first; a stack local needs no pinning.
        /// </summary>
        public static unsafe int WaitClientConnectServer(byte seconds, byte* connected)
        {
            return __Internal.wait_client_connect_server(seconds, connected);
        }

        public static int ReconnectToServer()
        {
            return __Internal.reconnect_to_server();
        }

        /// <summary>
        /// Overload chosen by the extra client_id argument; it routes to the *_by_id export instead
        /// of the plain one.
        /// </summary>
        public static int ReconnectToServer(int client_id)
        {
            return __Internal.reconnect_to_server_by_id(client_id);
        }

        /// <summary>
        /// Both pointers go straight through. The caller supplies addresses, such as &amp;localByte
        /// and &amp;localUlong, that stay fixed during the call.
        /// </summary>
        public static unsafe int GetConnectState(byte* connected, ulong* state_code)
        {
            return __Internal.get_connect_state(connected, state_code);
        }

        public static unsafe int GetConnectState(int client_id, byte* connected, ulong* state_code)
        {
            return __Internal.get_connect_state_by_id(client_id, connected, state_code);
        }

        /// <summary>
        /// Forwards the five arguments in order and returns the native int without interpreting it.
        /// </summary>
        public static int AddClient(string ip_address, EPointCloudConfigOpt pc_config, ushort control_port, ushort data_port, ushort notify_port)
        {
            return __Internal.add_client(ip_address, pc_config, control_port, data_port, notify_port);
        }

        /// <summary>
        /// Per-client wait; like WaitClientConnectServer, it does no pinning of its own.
        /// </summary>
        public static unsafe int WaitConnected(int client_id, byte seconds, byte* connected)
        {
            return __Internal.wait_connected(client_id, seconds, connected);
        }

        /// <summary>
        /// Only buf_size is pinned here; buf is already a raw pointer. A typical caller declares
        /// sbyte* p = null, ulong n = 0 and passes &amp;p and ref n. Afterward p holds whatever
        /// address native code wrote, which is memory the garbage collector does not track.
        /// </summary>
        public static unsafe int TryGetProfileData(int usecs, SByte** buf, ref UInt64 buf_size)
        {
            fixed (ulong* p_buf_size = &buf_size)
            {
                return __Internal.try_get_profile_data(usecs, buf, p_buf_size);
            }
        }

        /// <summary>
        /// Same pinning as the plain overload, with client_id passed first.
        /// </summary>
        public static unsafe int TryGetProfileData(int client_id, int usecs, SByte** buf, ref UInt64 buf_size)
        {
            fixed (ulong* p_buf_size = &buf_size)
            {
                return __Internal.try_get_profile_data_by_id(client_id, usecs, buf, p_buf_size);
            }
        }

        /// <summary>
        /// Mirrors TryGetProfileData: buf_size is pinned for the call and buf is passed as given.
        /// </summary>
        public static unsafe int TryGetPointCloudData(int usecs, SByte** buf, ref UInt64 buf_size)
        {
            fixed (ulong* p_buf_size = &buf_size)
            {
                return __Internal.try_get_point_cloud_data(usecs, buf, p_buf_size);
            }
        }

        /// <summary>
        /// Per-client point cloud overload; argument order is client_id, usecs, buf, buf_size.
        /// </summary>
        public static unsafe int TryGetPointCloudData(int client_id, int usecs, SByte** buf, ref UInt64 buf_size)
        {
            fixed (ulong* p_buf_size = &buf_size)
            {
                return __Internal.try_get_point_cloud_data_by_id(client_id, usecs, buf, p_buf_size);
            }
        }

        /// <summary>
        /// The caller must check both the returned status and the byte written through result; this
        /// method merges neither into the other.
        /// </summary>
        public static unsafe int IsInvalidValueInProfile(double value, byte* result)
        {
            return __Internal.is_invalid_value_in_profile(value, result);
        }

        /// <summary>
        /// Takes a ushort; a double sample must go through IsInvalidDoubleValueInPointCloud
        /// instead.
        /// </summary>
        public static unsafe int IsInvalidUint16TValueInPointCloud(ushort value, byte* result)
        {
            return __Internal.is_invalid_uint16_t_value_in_point_cloud(value, result);
        }

        public static unsafe int IsInvalidDoubleValueInPointCloud(double value, byte* result)
        {
            return __Internal.is_invalid_double_value_in_point_cloud(value, result);
        }

        /// <summary>
        /// The caller's pointer is not cleared here. Setting it to null afterward is left to the
        /// caller.
        /// </summary>
        public static unsafe int FreeDataMemory(SByte* buf)
        {
            return __Internal.free_data_memory(buf);
        }

        /// <summary>
        /// Each scan start, stop and frame-period wrapper simply relays the native status; a failed
        /// call does not change anything on the managed side.
        /// </summary>
        public static int StartScan()
        {
            return __Internal.start_scan();
        }

        public static int StartScan(int client_id)
        {
            return __Internal.start_scan_by_id(client_id);
        }

        public static int StopScan()
        {
            return __Internal.stop_scan();
        }

        public static int StopScan(int client_id)
        {
            return __Internal.stop_scan_by_id(client_id);
        }

        /// <summary>
        /// Start and end are separate calls with no pairing enforced in this class; the caller
        /// keeps them matched.
        /// </summary>
        public static int FramePeriodStart()
        {
            return __Internal.frame_period_start();
        }

        public static int FramePeriodStart(int client_id)
        {
            return __Internal.frame_period_start_by_id(client_id);
        }

        public static int FramePeriodEnd()
        {
            return __Internal.frame_period_end();
        }

        public static int FramePeriodEnd(int client_id)
        {
            return __Internal.frame_period_end_by_id(client_id);
        }

        /// <summary>
        /// The unsigned job_index is forwarded with no conversion or bounds check.
        /// </summary>
        public static int SwitchJobByIndex(uint job_index)
        {
            return __Internal.switch_job_by_index(job_index);
        }

        public static int SwitchJobByIndex(int client_id, uint job_index)
        {
            return __Internal.switch_job_by_index_by_id(client_id, job_index);
        }

        /// <summary>
        /// Only a per-client overload exists, matching the single export declared for it.
        /// </summary>
        public static int ExcSoftTrigger(int client_id)
        {
            return __Internal.exc_soft_trigger_by_id(client_id);
        }

        public static int SetPointCloudLength(double pc_len)
        {
            return __Internal.set_point_cloud_length(pc_len);
        }

        public static int SetPointCloudLength(int client_id, double pc_len)
        {
            return __Internal.set_point_cloud_length_by_id(client_id, pc_len);
        }

        /// <summary>
        /// enable is passed as the int it is given, so callers using a bool must convert it, for
        /// example to 1 or 0.
        /// </summary>
        public static int SetExtTrigger(int enable)
        {
            return __Internal.set_ext_trigger(enable);
        }

        public static int SetExtTrigger(int client_id, int enable)
        {
            return __Internal.set_ext_trigger_by_id(client_id, enable);
        }

        public static int SetScanMode(int scan_mode)
        {
            return __Internal.set_scan_mode(scan_mode);
        }

        public static int SetScanMode(int client_id, int scan_mode)
        {
            return __Internal.set_scan_mode_by_id(client_id, scan_mode);
        }

        /// <summary>
        /// No validation of scan_fps; NaN, negative or zero values reach native code as they are.
        /// </summary>
        public static int SetScanFps(float scan_fps)
        {
            return __Internal.set_scan_fps(scan_fps);
        }

        public static int SetScanFps(int client_id, float scan_fps)
        {
            return __Internal.set_scan_fps_by_id(client_id, scan_fps);
        }

        public static int SetTriggerSource(int trigger_source)
        {
            return __Internal.set_trigger_source(trigger_source);
        }

        public static int SetTriggerSource(int client_id, int trigger_source)
        {
            return __Internal.set_trigger_source_by_id(client_id, trigger_source);
        }

        /// <summary>
        /// The per-client-only wrappers from here to SetScanRoi each forward one call and return
        /// its status.
        /// </summary>
        public static int RebootSensor(int client_id)
        {
            return __Internal.reboot_sensor_by_id(client_id);
        }

        public static int SetCameraExposure(int client_id, uint exposure_value)
        {
            return __Internal.set_camera_exposure_by_id(client_id, exposure_value);
        }

        public static int SetLaserState(int client_id, byte laser_state)
        {
            return __Internal.set_laser_state_by_id(client_id, laser_state);
        }

        public static int TriggerIoLevelSignal(int client_id, byte channel)
        {
            return __Internal.trigger_io_level_signal_by_id(client_id, channel);
        }

        /// <summary>
        /// Forwards the six arguments in the same positional order as the extern; no range checks
        /// are done here.
        /// </summary>
        public static int SetScanRoi(int client_id, int type, double range_x, double range_z, double start_x, double start_z)
        {
            return __Internal.set_scan_roi_by_id(client_id, type, range_x, range_z, start_x, start_z);
        }

        /// <summary>
        /// result is written through a raw pointer and usecs is forwarded as is; the returned int
        /// is the status, separate from the byte in result.
        /// </summary>
        public static unsafe int TryGetCmdExcNotifyState(ECmdExcType cmd_type, byte* result, int usecs)
        {
            return __Internal.try_get_cmd_exc_notify_state(cmd_type, result, usecs);
        }

        /// <summary>
        /// Per-client form, with client_id placed before cmd_type.
        /// </summary>
        public static unsafe int TryGetCmdExcNotifyState(int client_id, ECmdExcType cmd_type, byte* result, int usecs)
        {
            return __Internal.try_get_cmd_exc_notify_state_by_id(client_id, cmd_type, result, usecs);
        }

        /// <summary>
        /// Calls the teardown export and returns its status unchanged.
        /// </summary>
        public static int UnInitSoftControlAndDataRecClient()
        {
            return __Internal.un_init_soft_control_and_data_rec_client();
        }

        /// <summary>
        /// Removes by the given client_id; an unknown id is handled, or not, only by the native
        /// side's return value.
        /// </summary>
        public static int RemoveClient(int client_id)
        {
            return __Internal.remove_client(client_id);
        }

        /// <summary>
        /// Takes no arguments and returns the native status, like the other whole-list operations.
        /// </summary>
        public static int ClearClients()
        {
            return __Internal.clear_clients();
        }
    }
}
