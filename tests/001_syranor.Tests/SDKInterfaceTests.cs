/*
 * Each fact checks return codes from SDKInterface: Ok for success, Error where the current state
 * refuses a call (before init, after a reboot, with no answering sensor, with nothing queued), and
 * Invalid for bad arguments or unknown client ids. Calls without a client id and calls with id 0
 * reach the same sensor, the one Init sets up, while AddClient hands out further ids or -1. The
 * helpers assert success themselves, so a failing setup step stops the test right there.
 */
using System;
using syranor;
using syranor.fb;
using Xunit;

// The stand-in in stubs/ keeps one process-wide state, so these tests run one at a time, each
// starting with init.
public class SDKInterfaceTests
{
    const string Sensor = "127.0.0.1";
    /// <summary>
    /// Address the tests expect never to answer, so connect waits on it fail.
    /// </summary>
    const string Silent = "192.0.2.1";
    const ECallRetCode Ok = ECallRetCode.RET_ERR_SUCCESS;
    const ECallRetCode Error = ECallRetCode.RET_ERR_ERROR;
    const ECallRetCode Invalid = ECallRetCode.RET_ERR_INVALID_PARAMETER;

    /// <summary>
    /// The defaults set up the answering sensor as client 0 with NONE, under which point clouds
    /// carry Uint16Points and no DoublePoints.
    /// </summary>
    static void Init(string ip = Sensor, EPointCloudConfigOpt config = EPointCloudConfigOpt.NONE)
    {
        Assert.Equal(Ok, SDKInterface.InitSoftControlAndDataRecClient(ip, config));
    }

    /// <summary>
    /// Issues the given number of soft triggers on one client and fails the test at the first call
    /// that is not Ok; zero lines issues none.
    /// </summary>
    static void Trigger(int client_id, int lines)
    {
        for (int i = 0; i < lines; i++)
        {
            Assert.Equal(Ok, SDKInterface.ExcSoftTrigger(client_id));
        }
    }

    /// <summary>
    /// Fetches with a timeout of 1000, a multiple of 100 as the SDK requires, and fails the test if
    /// nothing arrives in that time.
    /// </summary>
    static FrameProfiles Profiles(int client_id)
    {
        FrameProfiles data = default;
        Assert.Equal(Ok, SDKInterface.TryGetProfile(client_id, 1000, ref data));
        return data;
    }

    static bool InvalidInProfile(double value)
    {
        bool result = false;
        Assert.Equal(Ok, SDKInterface.IsInvalidValueInProfile(value, ref result));
        return result;
    }

    [Fact]
    public void ReadsTheVersion()
    {
        string version = "";
        Assert.Equal(Ok, SDKInterface.GetVersion(ref version));
        Assert.Equal("syranor-profilometer_sdk stand-in 1.0.0", version);
    }

    [Fact]
    public void ConnectsTheDefaultSensor()
    {
        Init();
        bool connected = false;
        // Seeded non-zero so the assert below proves GetConnectState wrote 0 rather than leaving
        // the value alone.
        ulong state = 1;
        Assert.Equal(Ok, SDKInterface.WaitClientConnectServer(4, ref connected));
        Assert.True(connected);
        Assert.Equal(Ok, SDKInterface.GetConnectState(ref connected, ref state));
        Assert.True(connected);
        Assert.Equal(0UL, state);
        Assert.Equal(Ok, SDKInterface.ReconnectToServer());
    }

    [Fact]
    public void ManagesSeveralSensors()
    {
        Init();
        bool connected = false;
        ulong state = 1;
        // Init's sensor holds id 0, so added clients get 1 and then 2. The second reuses Sensor's
        // address with the trailing numbers 20061 to 20063 and is accepted, while the same address
        // without them is rejected as a duplicate in RejectsMalformedAddressesAndDuplicateClients.
        Assert.Equal(1, SDKInterface.AddClient("127.0.0.2", EPointCloudConfigOpt.NONE));
        Assert.Equal(2, SDKInterface.AddClient(Sensor, EPointCloudConfigOpt.NONE, 20061, 20062, 20063));
        Assert.Equal(Ok, SDKInterface.WaitConnected(1, 4, ref connected));
        Assert.True(connected);
        Assert.Equal(Ok, SDKInterface.GetConnectState(2, ref connected, ref state));
        Assert.True(connected);
        Assert.Equal(Ok, SDKInterface.ReconnectToServer(2));
        Assert.Equal(Ok, SDKInterface.RemoveClient(1));
        // A removed id, and after ClearClients every added id, answers Invalid like an id never
        // handed out.
        Assert.Equal(Invalid, SDKInterface.GetConnectState(1, ref connected, ref state));
        Assert.Equal(Ok, SDKInterface.GetConnectState(2, ref connected, ref state));
        Assert.Equal(Ok, SDKInterface.ClearClients());
        Assert.Equal(Invalid, SDKInterface.GetConnectState(2, ref connected, ref state));
        Assert.Equal(Ok, SDKInterface.UnInitSoftControlAndDataRecClient());
    }

    [Fact]
    public void ScansAndSoftTriggers()
    {
        Init();
        Assert.Equal(Ok, SDKInterface.SetScanMode(2));
        // Only triggers between StartScan and StopScan make lines: the one before and the one
        // after add nothing, so 1 + 2 + 1 triggers leave 2 frames.
        Trigger(0, 1);
        Assert.Equal(Ok, SDKInterface.StartScan());
        Trigger(0, 2);
        Assert.Equal(Ok, SDKInterface.StopScan());
        Trigger(0, 1);
        Assert.Equal(2, Profiles(0).FramesLength);

        // In continuous mode each fetch takes a line of its own.
        Assert.Equal(Ok, SDKInterface.SetScanMode(0, 0));
        Assert.Equal(Ok, SDKInterface.StartScan(0));
        Trigger(0, 1);
        // One trigger plus the fetch's own line gives 2.
        Assert.Equal(2, Profiles(0).FramesLength);
        Assert.Equal(Ok, SDKInterface.StopScan(0));
    }

    [Fact]
    public void FetchesProfiles()
    {
        Init();
        Assert.Equal(Ok, SDKInterface.SetScanMode(2));
        Assert.Equal(Ok, SDKInterface.SetPointCloudLength(6));
        // Length 6 gives 6 points per line; under this ROI the loop expects indices 2 to 4 to be
        // valid and indices 0, 1 and 5 to be flagged invalid.
        Assert.Equal(Ok, SDKInterface.SetScanRoi(0, 0, 3, 1000, 2, 0));
        Assert.Equal(Ok, SDKInterface.StartScan());
        Trigger(0, 3);
        FrameProfiles data = default;
        Assert.Equal(Ok, SDKInterface.TryGetProfile(1000, ref data));
        Assert.Equal(3, data.FramesLength);
        for (int i = 0; i < 3; i++)
        {
            double[] points = data.Frames(i).Value.GetPointsArray();
            Assert.Equal(6, points.Length);
            for (int x = 0; x < 6; x++)
            {
                Assert.Equal(x < 2 || x > 4, InvalidInProfile(points[x]));
            }
        }
        // The fetch above emptied the queue, so the next one holds only this new line.
        Trigger(0, 1);
        Assert.Equal(1, Profiles(0).FramesLength);
    }

    [Fact]
    public void FetchesPointCloudsOverAFramePeriod()
    {
        Init();
        Assert.Equal(Ok, SDKInterface.SetScanMode(2));
        Assert.Equal(Ok, SDKInterface.StartScan());
        Assert.Equal(Ok, SDKInterface.FramePeriodStart());
        Trigger(0, 2);
        // Switching the laser off mid-period still adds the third line to the cloud, but its
        // points come back invalid: with width W, index 0 lies in row 0 and is valid, while index
        // 2W starts row 2 and is flagged.
        Assert.Equal(Ok, SDKInterface.SetLaserState(0, 0));
        Trigger(0, 1);
        Assert.Equal(Ok, SDKInterface.FramePeriodEnd());
        FramePointClouds data = default;
        Assert.Equal(Ok, SDKInterface.TryGetPointCloud(1000, ref data));
        FramePointCloud cloud = data.Frames(0).Value;
        Assert.Equal(3, cloud.Height);
        Assert.Equal(cloud.Width * 3, cloud.Uint16PointsLength);
        Assert.Equal(0, cloud.DoublePointsLength);
        bool result = true;
        Assert.Equal(Ok, SDKInterface.IsInvalidUint16TValueInPointCloud(cloud.Uint16Points(0), ref result));
        Assert.False(result);
        Assert.Equal(Ok, SDKInterface.IsInvalidUint16TValueInPointCloud(cloud.Uint16Points(cloud.Width * 2), ref result));
        Assert.True(result);

        // A second client on the same address, kept distinct by the trailing numbers, delivers
        // double points: one line gives height 1, DoublePoints holds Width values, and
        // Uint16Points is empty.
        int id = SDKInterface.AddClient(Sensor, EPointCloudConfigOpt.UINT8TO_REAL_DATA, 20061, 20062, 20063);
        Assert.Equal(Ok, SDKInterface.SetScanMode(id, 2));
        Assert.Equal(Ok, SDKInterface.StartScan(id));
        Assert.Equal(Ok, SDKInterface.FramePeriodStart(id));
        Trigger(id, 1);
        Assert.Equal(Ok, SDKInterface.FramePeriodEnd(id));
        Assert.Equal(Ok, SDKInterface.TryGetPointCloud(id, 1000, ref data));
        cloud = data.Frames(0).Value;
        Assert.Equal(1, cloud.Height);
        Assert.Equal(cloud.Width, cloud.DoublePointsLength);
        Assert.Equal(0, cloud.Uint16PointsLength);
        Assert.Equal(Ok, SDKInterface.IsInvalidDoubleValueInPointCloud(cloud.DoublePoints(0), ref result));
        Assert.False(result);
        Assert.Equal(Ok, SDKInterface.IsInvalidDoubleValueInPointCloud(-10000.0, ref result));
        Assert.True(result);
    }

    [Fact]
    public void ConfiguresTheSensor()
    {
        Init();
        // Index 24 passes here and 25 is rejected in RejectsOutOfRangeSettings, so 24 is the
        // highest job index.
        Assert.Equal(Ok, SDKInterface.SwitchJobByIndex(24));
        Assert.Equal(Ok, SDKInterface.SwitchJobByIndex(0, 0));
        Assert.Equal(Ok, SDKInterface.SetExtTrigger(1));
        Assert.Equal(Ok, SDKInterface.SetExtTrigger(0, 0));
        Assert.Equal(Ok, SDKInterface.SetScanFps(1200));
        Assert.Equal(Ok, SDKInterface.SetScanFps(0, 1234));
        Assert.Equal(Ok, SDKInterface.SetTriggerSource(2));
        Assert.Equal(Ok, SDKInterface.SetTriggerSource(0, 0));
        Assert.Equal(Ok, SDKInterface.SetCameraExposure(0, 500));
        Assert.Equal(Ok, SDKInterface.TriggerIoLevelSignal(0, 3));
        Assert.Equal(Ok, SDKInterface.SetLaserState(0, 1));
        Assert.Equal(Ok, SDKInterface.SetScanMode(2));
        Assert.Equal(Ok, SDKInterface.SetPointCloudLength(0, 4));
        Assert.Equal(Ok, SDKInterface.StartScan());
        Trigger(0, 1);
        double[] points = Profiles(0).Frames(0).Value.GetPointsArray();
        Assert.Equal(4, points.Length);
        // With the laser on and no ROI set in this test, every one of the 4 points must be valid.
        Assert.DoesNotContain(points, InvalidInProfile);
    }

    [Fact]
    public void ReadsCommandNotifications()
    {
        Init();
        bool result = false;
        Assert.Equal(Ok, SDKInterface.StartScan());
        // A zero timeout reads the notification queued by StartScan. Reading it consumes it, so
        // the next read waits 100 and returns Error with result reset to false.
        Assert.Equal(Ok, SDKInterface.TryGetCmdExcNotifyState(ECmdExcType.SCAN_STATE_CONTROL, ref result, 0));
        Assert.True(result);
        Assert.Equal(Error, SDKInterface.TryGetCmdExcNotifyState(ECmdExcType.SCAN_STATE_CONTROL, ref result, 100));
        Assert.False(result);
        Assert.Equal(Ok, SDKInterface.SetScanFps(0, 1000));
        Assert.Equal(Ok, SDKInterface.TryGetCmdExcNotifyState(0, ECmdExcType.SCAN_FPS_SETTING, ref result, 100));
        Assert.True(result);
    }

    [Fact]
    public void RebootsAndReconnects()
    {
        Init();
        bool connected = true;
        ulong state = 0;
        // A reboot drops the connection: commands return Error and connected reads false until
        // ReconnectToServer restores it.
        Assert.Equal(Ok, SDKInterface.RebootSensor(0));
        Assert.Equal(Error, SDKInterface.StartScan(0));
        Assert.Equal(Ok, SDKInterface.GetConnectState(0, ref connected, ref state));
        Assert.False(connected);
        Assert.Equal(Ok, SDKInterface.ReconnectToServer(0));
        Assert.Equal(Ok, SDKInterface.StartScan(0));
    }

    [Fact]
    public void RejectsMalformedAddressesAndDuplicateClients()
    {
        // A three-part address fails at init. AddClient then returns -1 for a host name, for an
        // address already in use with the default numbers, and for 0 as the first trailing number.
        Assert.Equal(Invalid, SDKInterface.InitSoftControlAndDataRecClient("1.2.3", EPointCloudConfigOpt.NONE));
        Init();
        Assert.Equal(-1, SDKInterface.AddClient("sensor", EPointCloudConfigOpt.NONE));
        Assert.Equal(-1, SDKInterface.AddClient(Sensor, EPointCloudConfigOpt.NONE));
        Assert.Equal(-1, SDKInterface.AddClient("127.0.0.2", EPointCloudConfigOpt.NONE, 0));
    }

    [Fact]
    public void ReportsASensorThatDoesNotAnswer()
    {
        Init(Silent);
        bool connected = true;
        ulong state = 0;
        // Waiting with 1 fails on this sensor, yet GetConnectState itself returns Ok and reports
        // the failure through connected and a non-zero state.
        Assert.Equal(Error, SDKInterface.WaitClientConnectServer(1, ref connected));
        Assert.False(connected);
        Assert.Equal(Ok, SDKInterface.GetConnectState(ref connected, ref state));
        Assert.NotEqual(0UL, state);
        Assert.Equal(Error, SDKInterface.ReconnectToServer());
        Assert.Equal(Error, SDKInterface.StartScan());
    }

    [Fact]
    public void RejectsUnknownClientsAndCallsBeforeInit()
    {
        Init();
        FrameProfiles data = default;
        // An id never handed out answers Invalid, whereas every call after uninit, including a
        // second uninit, answers Error.
        Assert.Equal(Invalid, SDKInterface.StartScan(7));
        Assert.Equal(Invalid, SDKInterface.TryGetProfile(7, 1000, ref data));
        Assert.Equal(Invalid, SDKInterface.RemoveClient(7));
        Assert.Equal(Ok, SDKInterface.UnInitSoftControlAndDataRecClient());
        Assert.Equal(Error, SDKInterface.StartScan());
        Assert.Equal(-1, SDKInterface.AddClient("127.0.0.2", EPointCloudConfigOpt.NONE));
        Assert.Equal(Error, SDKInterface.UnInitSoftControlAndDataRecClient());
    }

    [Fact]
    public void RejectsOutOfRangeSettings()
    {
        Init();
        // Each lambda sits just past a value the other tests accept: job 25 after 24, ext trigger
        // 2 after 0 and 1, scan mode 3 after 0 and 2, source -1 below 0, laser 2 after 0 and 1,
        // fps 0, and point-cloud lengths 0.5 and 65536 against 4, 6 and 8.
        Func<ECallRetCode>[] settings =
        {
            () => SDKInterface.SwitchJobByIndex(25),
            () => SDKInterface.SetExtTrigger(0, 2),
            () => SDKInterface.SetScanMode(3),
            () => SDKInterface.SetTriggerSource(0, -1),
            () => SDKInterface.SetLaserState(0, 2),
            () => SDKInterface.SetScanFps(0),
            () => SDKInterface.SetPointCloudLength(0.5),
            () => SDKInterface.SetPointCloudLength(0, 65536),
            () => SDKInterface.SetScanRoi(0, 0, 10, 0, 0, 0),
        };
        Assert.All(settings, setting => Assert.Equal(Invalid, setting()));
    }

    [Fact]
    public void RejectsTimeOutsThatAreNotMultiplesOf100()
    {
        Init();
        bool result = false;
        FrameProfiles profiles = default;
        FramePointClouds clouds = default;
        // 150 is not a multiple of 100, so all three fetchers refuse it with Invalid.
        Assert.Equal(Invalid, SDKInterface.TryGetProfile(150, ref profiles));
        Assert.Equal(Invalid, SDKInterface.TryGetPointCloud(0, 150, ref clouds));
        Assert.Equal(Invalid, SDKInterface.TryGetCmdExcNotifyState(ECmdExcType.SOFT_CONTROL, ref result, 150));
    }

    [Fact]
    public void LeavesTheCallersDataWhenNothingWaits()
    {
        Init();
        Assert.Equal(Ok, SDKInterface.SetScanMode(2));
        Assert.Equal(Ok, SDKInterface.StartScan());
        Trigger(0, 2);
        FrameProfiles profiles = Profiles(0);
        // Both lines were already fetched, so after waiting 100 the call returns Error. The test
        // then checks that profiles still holds the earlier two frames and that clouds still has
        // no buffer.
        Assert.Equal(Error, SDKInterface.TryGetProfile(100, ref profiles));
        Assert.Equal(2, profiles.FramesLength);
        FramePointClouds clouds = default;
        Assert.Equal(Error, SDKInterface.TryGetPointCloud(100, ref clouds));
        Assert.Null(clouds.ByteBuffer);
    }
}
