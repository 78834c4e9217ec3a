using System;
using System.Text;
using Google.FlatBuffers;
using syranor.fb;

namespace syranor
{
    public partial class SDKInterface 
    {
        /**
        * @brief  获取dll版本
        * @param [inout] out_version: 版本字符串
        * @return 函数返回代码
        */
        public static unsafe ECallRetCode GetVersion(ref string out_version) 
        {
            // Every call below casts the native int to ECallRetCode; a code with no named member
            // keeps its numeric value and does not throw.
            int ret = 0;
            // The 1024-byte array is pinned and handed to native code, so it has to exist before
            // the call and cannot be moved by the GC while the pointer is in use.
            sbyte[] c_version = new sbyte[1024];
            // len goes in as the buffer capacity (1024) and comes back as the number of bytes the
            // native side wrote, which is why it is passed by ref.
            UInt64 len = 1024;
            // Indexing element 0 needs a non-empty array, and the 1024-element allocation above
            // guarantees that.
            fixed (sbyte* pvar = &c_version[0])
            {
                ret = SdkExport.GetVersion(pvar, ref len);
            }
            // Each sbyte is reinterpreted as a byte in the default unchecked context, so a
            // negative value such as -1 becomes 255 and is not rejected.
            byte[] bytes = Array.ConvertAll(c_version, a => (byte)a);
            // Only the first len bytes are decoded, so bytes past the written length are ignored.
            // Encoding.Default is the system ANSI code page on .NET Framework, so non-ASCII text
            // depends on the machine's locale. If len is 0, the result is an empty string.
            out_version = Encoding.Default.GetString(bytes, 0, (int)len);
            // out_version is assigned before the return code is checked, so on failure it holds
            // whatever decoding the untouched buffer and len produced.
            return (ECallRetCode)ret;
        }

        //连接相关

        /**
        * @brief  初始化client
        * @param [in] ip_address: 指定连接的IP地址
        * @param [in] pc_config: 点云长度配置选项
        * @return 函数返回代码
        */
        public static ECallRetCode InitSoftControlAndDataRecClient(string ip_address, EPointCloudConfigOpt pc_config) 
        {
            // The string is marshalled by the SdkExport declaration; this wrapper does no checking
            // of its own.
            int ret = SdkExport.InitSoftControlAndDataRecClient(ip_address, pc_config);
            return (ECallRetCode)ret;
        }

        /**
        * @brief  带参等待client连接服务端（同步阻塞（如果服务端支持跨网段ping则最多阻塞seconds秒），异步阻塞）
        * @param [in] seconds: 最大等待100 ms倍数（默认4表示最多等待400ms）
        * @param [inout] out_connected: 指示是否等到连接上，true表示已经等到，否则表示未等到
        * @return 函数返回代码
        */ 
        public static unsafe ECallRetCode WaitClientConnectServer(byte seconds, ref bool out_connected) 
        {
            // The flag starts at 0, so if the native side never writes it the caller sees false.
            byte isConnected = 0;
            // Taking the address of a stack local needs no fixed block, because locals are never
            // moved by the GC.
            byte* p_isConnected = &isConnected;
            // seconds is a byte, so the longest wait that can be requested is 255 units.
            int ret = SdkExport.WaitClientConnectServer(seconds, p_isConnected);
            // Convert.ToBoolean treats any non-zero byte as true.
            out_connected = Convert.ToBoolean(isConnected);
            return (ECallRetCode)ret;
        }

        /**
        * @brief  重连接服务端
        * @return 函数返回代码
        */  
        public static ECallRetCode ReconnectToServer() 
        {
            int ret = SdkExport.ReconnectToServer();
            return (ECallRetCode)ret;
        }

        /**
        * @brief  重连接服务端
        * @param [in] client_id: 客户端id， ReconnectToServer()接口表示重连client0
        * @return 函数返回代码
        */  
        public static ECallRetCode ReconnectToServer(int client_id) 
        {
            int ret = SdkExport.ReconnectToServer(client_id);
            return (ECallRetCode)ret;
        }

        /**
        * @brief  为兼容历史，保留原接口，默认操作id为0的client（同步阻塞）
        * @param [inout] out_connected: 获取当前client是否已经连接上，true表示已经连接上，否则表示未连接上
        * @param [inout] state_code: 错误码
        * @return 函数返回代码
        */ 
        public static unsafe ECallRetCode GetConnectState(ref bool out_connected, ref UInt64 state_code) 
        {
            byte isConnected = 0;
            // Both outputs start at 0, so a call that writes nothing reports "not connected" and a
            // state code of 0.
            UInt64 stateCode = 0;
            byte* p_isConnected = &isConnected;
            UInt64* p_stateCode = &stateCode;
            int ret = SdkExport.GetConnectState(p_isConnected, p_stateCode);
            // out_connected and state_code are written even when ret is an error, so check ret
            // before trusting them.
            out_connected = Convert.ToBoolean(isConnected);
            state_code = stateCode;
            return (ECallRetCode)ret;
        }

        /**
        * @brief  获取连接状态（同步阻塞）
        * @param [in] client_id: 客户端id
        * @param [inout] out_connected: 获取当前client是否已经连接上，true表示已经连接上，否则表示未连接上
        * @param [inout] state_code: 错误码
        * @return 函数返回代码
        */ 
        public static unsafe ECallRetCode GetConnectState(int client_id, ref bool out_connected, ref UInt64 state_code) 
        {
            byte isConnected = 0;
            UInt64 stateCode = 0;
            byte* p_isConnected = &isConnected;
            UInt64* p_stateCode = &stateCode;
            int ret = SdkExport.GetConnectState(client_id, p_isConnected, p_stateCode);
            out_connected = Convert.ToBoolean(isConnected);
            state_code = stateCode;
            return (ECallRetCode)ret;
        }

        /**
        * @brief  添加一个client（同步阻塞）
        * @param [in] ip_address: 指定连接的IP地址
        * @param [in] pc_config: 点云长度配置选项
        * @param [in] control_port: 控制通道端口
        * @param [in] data_port: 数据通道端口
        * @param [in] notify_port: 通知通道端口
        * @return 返回client id，成功返回值大于等于0（可以用于操作client的id， 用于索引client），错误返回值为-1 （重复插入，或者端口号不存在）
        * @note 需要先初始化SDK
        */

        public static int AddClient(string ip_address, EPointCloudConfigOpt pc_config, UInt16 control_port = 10061, UInt16 data_port = 10062, UInt16 notify_port = 10063) 
        {
            // This returns the raw client id, not an ECallRetCode. A value of 0 or more indexes
            // the client in every other client_id overload, and -1 means failure, for example a
            // duplicate insert. The three default ports are consecutive: 10061, 10062 and 10063.
            return SdkExport.AddClient(ip_address, pc_config, control_port, data_port, notify_port);
        }

        /**
        * @brief  带参等待指定的client连接服务端（同步阻塞（如果服务端支持跨网段ping则最多阻塞seconds秒），异步阻塞）
        * @param [in] client_id: 客户端id
        * @param [in] seconds: 指定的秒数（每次最小超时单位为100ms）
        * @param [inout] out_connected: 指示client client_id是否等到连接上，true表示已经等到，否则表示未等到
        * @return 函数返回代码
        * @note 需要先初始化SDK
        */
        public static unsafe ECallRetCode WaitConnected(int client_id, byte seconds, ref bool out_connected) 
        {
            byte isConnected = 0;
            byte* p_isConnected = &isConnected;
            int ret = SdkExport.WaitConnected(client_id, seconds, p_isConnected);
            // Non-zero means connected; the same rule applies to every Convert.ToBoolean mapping
            // in this class.
            out_connected = Convert.ToBoolean(isConnected);
            return (ECallRetCode)ret;
        }

        // 轮廓数据相关

        /**
        * @brief  尝试获取轮廓数据，默认操作id为0的客户端（异步非阻塞）
        * @param [in] usecs: 超时时间（单位是μs，必须为100μs的倍数）
        * @param [inout] data: 返回数据
        * @return 函数返回代码
        * @note 使用时需要确保没有任何其他线程调用 SdkExport.GetProfile(usecs, buffer, len)
        */ 
        public static unsafe ECallRetCode TryGetProfile(int usecs, ref FrameProfiles data) 
        {
            ECallRetCode ret = ECallRetCode.RET_ERR_SUCCESS;
            // head is set by the native side to point into its own buffer; the managed side
            // does not allocate it, and ParseProfileData hands it back.
            sbyte* head = null;
            UInt64 len = 0;
            // The address of the local pointer is passed so native code can store the frame start
            // in it, and len receives that frame's byte length.
            ret = (ECallRetCode)SdkExport.TryGetProfileData(usecs, &head, ref len);
            // Parsing runs only on success; otherwise head may still be null and data is left
            // exactly as the caller passed it.
            if (ret == ECallRetCode.RET_ERR_SUCCESS) 
            {
                // The parse result replaces the fetch result, so a frame that was fetched but
                // failed to parse is reported as that parse error.
                ret = ParseProfileData(ref data, head, len);
            }
            return ret;
        }

        /**
        * @brief  尝试根据客户端id获取轮廓数据（异步非阻塞）
        * @param [in] client_id: 客户端id
        * @param [in] usecs: 超时时间（单位是μs，必须为100μs的倍数）
        * @param [inout] data: 返回数据
        * @return 函数返回代码
        * @note 使用时需要确保没有任何其他线程调用 SdkExport.GetProfile(client_id, usecs, buffer, len)
        */
        public static unsafe ECallRetCode TryGetProfile(int client_id, int usecs, ref FrameProfiles data) 
        {
            ECallRetCode ret = ECallRetCode.RET_ERR_SUCCESS;
            sbyte* head = null;
            UInt64 len = 0;
            // This uses the same contract as the client-0 overload, but the frame comes from the
            // client picked by client_id.
            ret = (ECallRetCode)SdkExport.TryGetProfileData(client_id, usecs, &head, ref len);
            if (ret == ECallRetCode.RET_ERR_SUCCESS) 
            {
                ret = ParseProfileData(ref data, head, len);
            }
            return ret;
        }


        /**
        * @brief  判断轮廓数据是无效值
        * @param [in] value: 待判断的值
        * @param [inout] result: 无效值返回true，否则返回false
        * @return 函数返回代码
        */
        public static unsafe ECallRetCode IsInvalidValueInProfile(double value, ref bool result) 
        {
            // The flag starts at 0, so a failed call reports the value as valid unless the native
            // side wrote the flag.
            byte isTrue = 0;
            int ret = SdkExport.IsInvalidValueInProfile(value, &isTrue);
            // Only exactly 1 counts as invalid. Any other non-zero byte gives false, which is
            // stricter than the Convert.ToBoolean mapping used for connection flags.
            result = (isTrue == 1) ? true : false;
            return (ECallRetCode)ret;
        }

        // 点云数据

        /**
        * @brief  尝试获取点云数据，默认操作id为0的客户端（异步非阻塞）
        * @param [in] usecs: 超时时间（单位是μs，必须为100μs的倍数）
        * @param [inout] data: 返回数据
        * @return 函数返回代码
        * @note 使用时需要确保没有任何其他线程调用 SdkExport.TryGetProfileData(usecs, buffer, len)
        */ 
        public static unsafe ECallRetCode TryGetPointCloud(int usecs, ref FramePointClouds data) 
        {
            ECallRetCode ret = ECallRetCode.RET_ERR_SUCCESS;
            sbyte* head = null;
            UInt64 len = 0;
            // This is a different native entry point from the one in the per-client overload
            // below, though both feed ParsePointCloudData.
            ret = (ECallRetCode)SdkExport.TryGetPointCloudData(usecs, &head, ref len);
            if (ret == ECallRetCode.RET_ERR_SUCCESS) 
            {
                // Point-cloud frames go through their own parser, and the same rule applies as for
                // profiles: data changes only when the fetch succeeds.
                ret = ParsePointCloudData(ref data, head, len);
            }
            return ret;
        }

        /**
        * @brief  尝试根据客户端id获取点云数据（异步非阻塞）
        * @param [in] client_id: 客户端id
        * @param [in] usecs: 超时时间（单位是μs，必须为100μs的倍数）
        * @param [inout] data: 返回数据
        * @return 函数返回代码
        * @note 使用时需要确保没有任何其他线程调用 SdkExport.TryGetProfileData(client_id, usecs, buffer, len)
        */
        public static unsafe ECallRetCode TryGetPointCloud(int client_id, int usecs, ref FramePointClouds data) 
        {
            ECallRetCode ret = ECallRetCode.RET_ERR_SUCCESS;
            sbyte* head = null;
            UInt64 len = 0;
            ret = (ECallRetCode)SdkExport.TryGetPointCloudData(client_id, usecs, &head, ref len);
            if (ret == ECallRetCode.RET_ERR_SUCCESS) 
            {
                ret = ParsePointCloudData(ref data, head, len);
            }
            return ret;
        }

        /**
        * @brief  判断其一个点云int16数据是否为无效值
        * @param [in] value: 待判断的值
        * @param [inout] result: 无效值返回true，否则返回false
        * @return 函数返回代码
        */
        public static unsafe ECallRetCode IsInvalidUint16TValueInPointCloud(UInt16 value, ref bool result) 
        {
            byte isTrue = 0;
            // The uint16 and double checks are separate native calls, so a point-cloud sample has
            // to be tested with the one that matches its stored type.
            int ret = SdkExport.IsInvalidUint16TValueInPointCloud(value, &isTrue);
            result = (isTrue == 1) ? true : false;
            return (ECallRetCode)ret;
        }

        /**
        * @brief  判断其一个点云float64数据是否为无效值
        * @param [in] value: 待判断的值
        * @param [inout] result: 无效值返回true，否则返回false
        * @return 函数返回代码
        */
        public static unsafe ECallRetCode IsInvalidDoubleValueInPointCloud(double value, ref bool result) 
        {
            byte isTrue = 0;
            int ret = SdkExport.IsInvalidDoubleValueInPointCloud(value, &isTrue);
            result = (isTrue == 1) ? true : false;
            return (ECallRetCode)ret;
        }

        // 控制命令相关

        /**
        * @brief  开始扫描（发送完本地缓存中的控制命令后该接口才返回），默认操作id为0的客户端（异步阻塞）
        * @return 函数返回代码
        */  
        public static ECallRetCode StartScan() 
        {
            // The call returns only after the locally cached control commands have been sent, so
            // commands queued earlier reach the sensor before scanning starts.
            int ret = SdkExport.StartScan();
            return (ECallRetCode)ret;
        }

        /** 
        * @brief  开始扫描（发送完本地缓存中的控制命令后该接口才返回），根据客户端id操作对应的传感器（异步阻塞）
        * @param [in] client_id: 客户端id
        * @return 函数返回代码
        */  
        public static ECallRetCode StartScan(int client_id) 
        {
            int ret = SdkExport.StartScan(client_id);
            return (ECallRetCode)ret;
        }

        /**
        * @brief  停止扫描（发送完本地缓存中的控制命令后该接口才返回），默认操作id为0的客户端（异步阻塞）
        * @return 函数返回代码
        */
        public static ECallRetCode StopScan() 
        {
            int ret = SdkExport.StopScan();
            return (ECallRetCode)ret;
        }

        /**
        * @brief  停止扫描（发送完本地缓存中的控制命令后该接口才返回），根据客户端id操作对应的传感器（异步阻塞）
        * @param [in] client_id: 客户端id
        * @return 函数返回代码
        */
        public static ECallRetCode StopScan(int client_id) 
        {
            int ret = SdkExport.StopScan(client_id);
            return (ECallRetCode)ret;
        }

        /**
        * @brief  强制完成一次采集（发送完本地缓存中的控制命令后该接口才返回），默认操作id为0的客户端（异步阻塞）
        * @return 函数返回代码
        */
        public static ECallRetCode FramePeriodStart() 
        {
            int ret = SdkExport.FramePeriodStart();
            return (ECallRetCode)ret;
        }

        /**
        * @brief  强制完成一次采集（发送完本地缓存中的控制命令后该接口才返回），根据客户端id操作对应的传感器（异步阻塞）
        * @param [in] client_id: 客户端id
        * @return 函数返回代码
        */
        public static ECallRetCode FramePeriodStart(int client_id) 
        {
            int ret = SdkExport.FramePeriodStart(client_id);
            return (ECallRetCode)ret;
        }

        /**
        * @brief  强制完成一次采集计算（发送完本地缓存中的控制命令后该接口才返回），默认操作id为0的客户端（异步阻塞）
        * @return 函数返回代码
        */
        public static ECallRetCode FramePeriodEnd() 
        {
            int ret = SdkExport.FramePeriodEnd();
            return (ECallRetCode)ret;
        }

        /**
        * @brief  强制完成一次采计算集（发送完本地缓存中的控制命令后该接口才返回），根据客户端id操作对应的传感器（异步阻塞）
        * @param [in] client_id: 客户端id
        * @return 函数返回代码
        * @note 需要先初始化SDK
        */
        public static ECallRetCode FramePeriodEnd(int client_id) 
        {
            int ret = SdkExport.FramePeriodEnd(client_id);
            return (ECallRetCode)ret;
        }

        /** @brief  切换工作模式（输入0~24范围的索引，命令发送完毕后才返回）
        * @param [in] index: 预设的工作模式序号, 范围：0 ~ 24
        * @return 函数返回代码
        */
        public static ECallRetCode SwitchJobByIndex(UInt32 index) 
        {
            // index is unsigned, so negative values cannot be passed. Values above 24 are
            // forwarded unchanged, and any rejection comes back in the return code.
            int ret = SdkExport.SwitchJobByIndex(index);
            return (ECallRetCode)ret;
        }

        /** @brief  切换工作模式（根据客户端id操作对应的传感器，输入0~24范围的索引，命令发送完毕后才返回）
        * @param [in] client_id: 客户端id
        * @param [in] index: 预设的工作模式序号, 范围：0 ~ 24
        * @return 函数返回代码
        */
        public static ECallRetCode SwitchJobByIndex(int client_id, UInt32 index) 
        {
            int ret = SdkExport.SwitchJobByIndex(client_id, index);
            return (ECallRetCode)ret;
        }

        /**
        * @brief  发送一次软触发，根据客户端id操作对应的传感器（异步阻塞）
        * @param [in] client_id: 客户端id
        * @return 函数返回代码
        */
        public static ECallRetCode ExcSoftTrigger(int client_id) 
        {
            int ret = SdkExport.ExcSoftTrigger(client_id);
            return (ECallRetCode)ret;
        }

        /** @brief  设置点云长度
        * @param [in] pc_len: 点云的长度（x方向的像素个数）
        * @return 函数返回代码
        */
        public static ECallRetCode SetPointCloudLength(double pc_len) 
        {
            // The length is passed as a double even though it counts pixels in x; any rounding is
            // left to the native side.
            int ret = SdkExport.SetPointCloudLength(pc_len);
            return (ECallRetCode)ret;
        }

        /** @brief  设置点云长度（根据客户端id操作对应的传感器）
        * @param [in] client_id: 客户端id
        * @param [in] pc_len: 点云的长度（x方向的像素个数）
        * @return 函数返回代码
        */
        public static ECallRetCode SetPointCloudLength(int client_id, double pc_len) 
        {
            int ret = SdkExport.SetPointCloudLength(client_id, pc_len);
            return (ECallRetCode)ret;
        }

        /** @brief  设置外部触发是否启动（1启动，0不启动），默认操作id为0的客户端（异步阻塞）
        * @param [in] enable: 1 启动或0不启动
        * @return 函数返回代码
        */
        public static ECallRetCode SetExtTrigger(int enable) 
        {
            // enable is a plain int. Only 1 and 0 are documented, and other values are passed
            // through as given.
            int ret = SdkExport.SetExtTrigger(enable);
            return (ECallRetCode)ret;
        }

        /** @brief  设置外部触发是否启动（根据客户端id操作对应的传感器，1启动，0不启动）（异步阻塞）
        * @param [in] client_id: 客户端id
        * @param [in] enable: 1 启动或0不启动
        * @return 函数返回代码
        */
        public static ECallRetCode SetExtTrigger(int client_id, int enable) 
        {
            int ret = SdkExport.SetExtTrigger(client_id, enable);
            return (ECallRetCode)ret;
        }

        /** @brief  设置扫描模式（0连续模式，1外部触发模式，2内部触发模式），命令发送完毕后才返回，默认操作id为0的客户端
        * @param [in] scan_mode: 0连续模式，1外部触发模式，2内部触发模式
        * @return 函数返回代码
        */
        public static ECallRetCode SetScanMode(int scan_mode) 
        {
            int ret = SdkExport.SetScanMode(scan_mode);
            return (ECallRetCode)ret;
        }

        /** @brief  设置扫描模式（0连续模式，1外部触发模式，2内部触发模式）（根据客户端id操作对应的传感器，命令发送完毕后才返回）
        * @param [in] client_id: 客户端id
        * @param [in] scan_mode: 0连续模式，1外部触发模式，2内部触发模式
        * @return 函数返回代码
        */
        public static ECallRetCode SetScanMode(int client_id, int scan_mode) 
        {
            int ret = SdkExport.SetScanMode(client_id, scan_mode);
            return (ECallRetCode)ret;
        }

        /** @brief  设置相机扫描频率，默认操作id为0的客户端（异步阻塞）
        * @param [in] scan_fps: 扫描频率，如果设置为1234，实际上设置为1200
        * @return 函数返回代码
        * @note 最大采集频率还与相机曝光时间以及工作模式有关
        */
        public static ECallRetCode SetScanFps(float scan_fps) 
        {
            // The rate is rounded down by the native side; the documented example is 1234 becoming
            // 1200. The rate actually achieved is also limited by exposure time and work mode.
            int ret = SdkExport.SetScanFps(scan_fps);
            return (ECallRetCode)ret;
        }

        /** @brief  设置相机扫描频率（根据客户端id操作对应的传感器）
        * @param [in] client_id: 客户端id
        * @param [in] scan_fps: 扫描频率，如果设置为1234，实际上设置为1200
        * @return 函数返回代码
        * @note 最大采集频率还与相机曝光时间以及工作模式有关
        */
        public static ECallRetCode SetScanFps(int client_id, float scan_fps) 
        {
            int ret = SdkExport.SetScanFps(client_id, scan_fps);
            return (ECallRetCode)ret;
        }

        /** @brief  设置触发源（0内部软件触发模式，1外部硬件触发模式，保留2），默认操作id为0的客户端
        * @param [in] trigger_source: 触发源0内部软件触发模式，1外部硬件触发模式，保留2
        * @return 函数返回代码
        */
        public static ECallRetCode SetTriggerSource(int trigger_source) 
        {
            int ret = SdkExport.SetTriggerSource(trigger_source);
            return (ECallRetCode)ret;
        }

        /** @brief  设置触发源（0内部软件触发模式，1外部硬件触发模式，保留2）（根据客户端id操作对应的传感器）
        * @param [in] client_id: 客户端id
        * @param [in] trigger_source: 触发源0内部软件触发模式，1外部硬件触发模式，保留2
        * @return 函数返回代码
        */
        public static ECallRetCode SetTriggerSource(int client_id, int trigger_source) 
        {
            int ret = SdkExport.SetTriggerSource(client_id, trigger_source);
            return (ECallRetCode)ret;
        }
        
        /** @brief  重启传感器
        * @param [in] client_id: 客户端id
        * @return 函数返回代码
        */
        public static ECallRetCode RebootSensor(int client_id) 
        {
            int ret = SdkExport.RebootSensor(client_id);
            return (ECallRetCode)ret;
        }

        /** @brief  设置相机曝光
        * @param [in] client_id: 客户端id
        * @param [in] exposure_value: 曝光时间（单位是μs）
        * @return 函数返回代码
        */
        public static ECallRetCode SetCameraExposure(int client_id, UInt32 exposure_value) 
        {
            int ret = SdkExport.SetCameraExposure(client_id, exposure_value);
            return (ECallRetCode)ret;
        }

        /** @brief  设置激光状态
        * @param [in] client_id: 客户端id
        * @param [in] laser_state: 0或1
        * @return 函数返回代码
        * @note 仅支持特定传感器型号.
        */
        public static ECallRetCode SetLaserState(int client_id, byte laser_state) 
        {
            int ret = SdkExport.SetLaserState(client_id, laser_state);
            return (ECallRetCode)ret;
        }

        /** @brief  触发IO电平信号
        * @param [in] client_id: 客户端id
        * @param [in] channel: IO通道
        * @return 函数返回代码
        * @note 触发感应IO，并输出IO电平信号。
        */
        public static ECallRetCode TriggerIoLevelSignal(int client_id, byte channel) 
        {
            int ret = SdkExport.TriggerIoLevelSignal(client_id, channel);
            return (ECallRetCode)ret;
        }

        /** @brief  设置扫描ROI
        * @param [in] client_id: 客户端id
        * @param [in] type: 绘制类型
        * @param [in] range_x: ROI x宽度
        * @param [in] range_z: ROI z宽度
        * @param [in] start_x: ROI x轴起始点
        * @param [in] start_z: ROI z轴起始点
        * @return 函数返回代码
        * @note 设置ROI
        */
        public static ECallRetCode SetScanRoi(int client_id, int type, double range_x, double range_z, double start_x, double start_z) 
        {
            int ret = SdkExport.SetScanRoi(client_id, type, range_x, range_z, start_x, start_z);
            return (ECallRetCode)ret;
        }
        

        /** 
        * @brief  获取命令执行通知状态（线程安全，请通过SdkExport.EnalbeNotifyChannel()开启该功能，否则会超时返回）
        * @param [in]  cmd_type: 命令类型，可选类型请参考ECmdExcType
        * @param [out] result: 输出指示是否成功执行特定命令的状态，如果执行成功则返回true，否则返回false
        * @param [in]  usecs: 超时时间（μs），注意需要为100μs的倍数。 当usecs=0则立即判断，超时的命令不再保留. 
        * @return 函数返回代码
        * @note 使用示例：
        * bool state = false;
        * if (SdkExport.TryGetCmdExcNotifyState(ECmdExcType.CMD_STARTSCAN, state) 
        * {
        *     Console.WriteLine("start scan command is excuted successfully.");
        * }
        * else
        * {
        *     Console.WriteLine("start scan command is excuted failed.");
        * }
        */
        public static unsafe ECallRetCode TryGetCmdExcNotifyState(ECmdExcType cmd_type, ref bool result, int usecs) 
        {
            byte isSuccess = 0;
            // isSuccess is written only by the native side. With the notify channel disabled, the
            // call times out and result stays false.
            int ret = SdkExport.TryGetCmdExcNotifyState(cmd_type, &isSuccess, usecs);
            // result is assigned whatever ret is, so false alone does not tell "command failed"
            // apart from "no notification within usecs".
            result = (isSuccess == 1) ? true : false;
            return (ECallRetCode)ret;
        }

        /** 
        * @brief  获取命令执行通知状态（线程安全，请通过SdkExport.EnalbeNotifyChannel()开启该功能，否则会超时返回）
        * @param [in]  client_id: 客户端id
        * @param [in]  cmd_type: 命令类型，可选类型请参考ECmdExcType
        * @param [out] result: 输出指示是否成功执行特定命令的状态，如果执行成功则返回true，否则返回false
        * @param [in]  usecs: 超时时间（μs），注意需要为100μs的倍数。 当usecs=0则立即判断，超时的命令不再保留. 
        * @return 函数返回代码
        * @note 使用示例：
        * bool state = false;
        * if (SdkExport.TryGetCmdExcNotifyState(0, ECmdExcType.CMD_STARTSCAN, state) // client0获取执行startscan失败
        * {
        *     Console.WriteLine("client0 startscan command is excuted successfully.");
        * }
        * else
        * {
        *     Console.WriteLine("client0 startscan command is excuted failed.");
        * }
        */
        public static unsafe ECallRetCode TryGetCmdExcNotifyState(int client_id, ECmdExcType cmd_type, ref bool result, int usecs)
        {
            byte isSuccess = 0;
            // With usecs equal to 0 the state is checked once, and a command that has already
            // timed out is no longer kept for later queries.
            int ret = SdkExport.TryGetCmdExcNotifyState(client_id, cmd_type, &isSuccess, usecs);
            result = (isSuccess == 1) ? true : false;
            return (ECallRetCode)ret;
        }    

        //释放相关

        /**
        * @brief  在程序结束前释放sdk资源
        * @return 函数返回代码
        */
        public static ECallRetCode UnInitSoftControlAndDataRecClient() 
        {
            // Call this only at program end; after it, the other SdkExport calls need the SDK to
            // be initialised again.
            int ret = SdkExport.UnInitSoftControlAndDataRecClient();
            return (ECallRetCode)ret;
        }

        /**
        * @brief  删除一个client，在程序结束前释放client资源
        * @param [in] client_id: 客户端id
        * @return 函数返回代码
        * @note 释放资源的时候需要等一个recv_thread_timeout_us（默认100ms）周期。
        */
        public static ECallRetCode RemoveClient(int client_id) 
        {
            // Releasing a client waits for one receive-thread timeout period, 100 ms by default,
            // so this call does not return at once.
            int ret = SdkExport.RemoveClient(client_id);
            return (ECallRetCode)ret;
        }

        /**
        * @brief  删除所有client，在程序结束前释放其对应的资源
        * @return 返回函数代码（成功返回 0， 参数错误返回 -1）
        * @note 释放资源的时候需要等一个recv_thread_timeout_us（默认100ms）周期。
        */
        public static ECallRetCode ClearClients() 
        {
            // This waits for the receive-thread period just as RemoveClient does. Afterwards,
            // every id previously returned by AddClient should be treated as invalid.
            int ret = SdkExport.ClearClients();
            return (ECallRetCode)ret;
        }
    }
} // namespace syranor
