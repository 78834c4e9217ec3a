/*
 * Every SDK call in Main goes through Check, which prints the call's name and return code and
 * throws on anything but success. The catch in Main prints that message and returns exit code 1,
 * so the steps run strictly in order and the first failure ends the run before StopScan and uninit
 * are reached. The profile and point-cloud structs start as default and are filled only by a
 * successful fetch.
 */
using System;
using syranor;
using syranor.fb;

// Runs one scan through SDKInterface against the sensor at the address given (127.0.0.1 when
// none): three soft-triggered lines inside a frame period, then their profiles, their point
// cloud and the command notifications.
class Program
{
    static int Main(string[] args)
    {
        string ip = args.Length > 0 ? args[0] : "127.0.0.1";
        string version = "";
        bool connected = false;
        FrameProfiles profiles = default;
        FramePointClouds clouds = default;
        try
        {
            Check("GetVersion", SDKInterface.GetVersion(ref version));
            Console.WriteLine($"version: {version}");
            Check("InitSoftControlAndDataRecClient", SDKInterface.InitSoftControlAndDataRecClient(ip, EPointCloudConfigOpt.NONE));
            Check("WaitClientConnectServer", SDKInterface.WaitClientConnectServer(4, ref connected));
            Check("SetPointCloudLength", SDKInterface.SetPointCloudLength(8));
            Check("SetScanMode", SDKInterface.SetScanMode(2));
            Check("StartScan", SDKInterface.StartScan());
            // With scan mode 2, the tests show that each soft trigger issued while scanning yields
            // one line. Placing the triggers between FramePeriodStart and FramePeriodEnd collects
            // all three into one point cloud of height 3.
            Check("FramePeriodStart", SDKInterface.FramePeriodStart());
            for (int i = 0; i < 3; i++)
            {
                Check("ExcSoftTrigger", SDKInterface.ExcSoftTrigger(0));
            }
            Check("FramePeriodEnd", SDKInterface.FramePeriodEnd());
            // Timeouts must be multiples of 100, or the fetch returns RET_ERR_INVALID_PARAMETER.
            Check("TryGetProfile", SDKInterface.TryGetProfile(1000, ref profiles));
            for (int i = 0; i < profiles.FramesLength; i++)
            {
                Console.WriteLine($"profile {i}: {string.Join(" ", profiles.Frames(i).Value.GetPointsArray())}");
            }
            Check("TryGetPointCloud", SDKInterface.TryGetPointCloud(1000, ref clouds));
            for (int i = 0; i < clouds.FramesLength; i++)
            {
                FramePointCloud cloud = clouds.Frames(i).Value;
                Console.WriteLine($"point cloud {i}: {cloud.Width} x {cloud.Height}: {string.Join(" ", cloud.GetUint16PointsArray())}");
            }
            foreach (ECmdExcType type in Enum.GetValues(typeof(ECmdExcType)))
            {
                bool result = false;
                // A zero timeout makes each call return at once, so the loop drains the queued
                // notifications of one type and stops on the first non-success code instead of
                // failing the run.
                while (SDKInterface.TryGetCmdExcNotifyState(type, ref result, 0) == ECallRetCode.RET_ERR_SUCCESS)
                {
                    Console.WriteLine($"notification {type}: {result}");
                }
            }
            Check("StopScan", SDKInterface.StopScan());
            Check("UnInitSoftControlAndDataRecClient", SDKInterface.UnInitSoftControlAndDataRecClient());
            return 0;
        }
        catch (InvalidOperationException e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
    }

    static void Check(string call, ECallRetCode ret)
    {
        Console.WriteLine($"{call}: {ret} ({(int)ret})");
        if (ret != ECallRetCode.RET_ERR_SUCCESS)
        {
            throw new InvalidOperationException($"{call} failed");
        }
    }
}
