using System;
using System.Runtime.InteropServices;
using Google.FlatBuffers;
using syranor.fb;

namespace syranor
{
    public partial class SDKInterface
    {
        /**
        * @brief  解析轮廓数据：复制len字节后释放head，data指向该副本
        * @param [inout] data: 返回数据
        * @param [in] head: SdkExport.TryGetProfileData给出的缓存
        * @param [in] len: 缓存字节数
        * @return 函数返回代码
        */
        private static unsafe ECallRetCode ParseProfileData(ref FrameProfiles data, sbyte* head, UInt64 len)
        {
            ByteBuffer buffer = null;
            ECallRetCode ret = CopyAndFreeData(head, len, ref buffer);
            if (buffer != null)
            {
                data = FrameProfiles.GetRootAsFrameProfiles(buffer);
            }
            return ret;
        }

        /**
        * @brief  解析点云数据：复制len字节后释放head，data指向该副本
        * @param [inout] data: 返回数据
        * @param [in] head: SdkExport.TryGetPointCloudData给出的缓存
        * @param [in] len: 缓存字节数
        * @return 函数返回代码
        */
        private static unsafe ECallRetCode ParsePointCloudData(ref FramePointClouds data, sbyte* head, UInt64 len)
        {
            ByteBuffer buffer = null;
            ECallRetCode ret = CopyAndFreeData(head, len, ref buffer);
            if (buffer != null)
            {
                data = FramePointClouds.GetRootAsFramePointClouds(buffer);
            }
            return ret;
        }

        private static unsafe ECallRetCode CopyAndFreeData(sbyte* head, UInt64 len, ref ByteBuffer buffer)
        {
            // A managed array has an int length, so a larger frame cannot be copied; head is
            // handed back all the same, exactly once, as the native side owns it.
            if (len <= int.MaxValue)
            {
                byte[] bytes = new byte[len];
                Marshal.Copy((IntPtr)head, bytes, 0, (int)len);
                buffer = new ByteBuffer(bytes);
            }
            int ret = SdkExport.FreeDataMemory(head);
            return buffer == null ? ECallRetCode.RET_ERR_BUFFER_TOO_SMALL : (ECallRetCode)ret;
        }
    }
} // namespace syranor
