// Stand-in for the vendor's native SDK (syranor-profilometer_sdk and its debug build
// syranor-profilometer_sdk-d) and for the line-laser sensor behind it, which can't be had here.
// It opens no socket: each client's sensor is simulated in process, synchronously, and answers
// only at loopback addresses (127.0.0.0/8).
//
// Pixel x of line n (lines counted per client from 0) under job j has the raw value
//   raw = (1000 + 100 * j + 10 * n + x) % 60000
// and the height z = raw / 100.0. A pixel outside the ROI, or taken with the laser off, holds
// the invalid value: INVALID_HEIGHT in profiles and double point clouds, INVALID_RAW in uint16
// point clouds.

#include <arpa/inet.h>

#include <chrono>
#include <cstring>
#include <map>
#include <set>
#include <string>
#include <thread>
#include <vector>

#include "FramePointClouds_generated.h"
#include "FrameProfiles_generated.h"

#define SDK_API extern "C"

namespace {

const char VERSION[] = "syranor-profilometer_sdk stand-in 1.0.0";
const double INVALID_HEIGHT = -10000.0;
const uint16_t INVALID_RAW = 0xFFFF;
const int DEFAULT_POINT_CLOUD_LENGTH = 8;

enum { RET_SUCCESS = 0, RET_ERROR = -1001, RET_INVALID_PARAMETER = -1002, RET_BUFFER_TOO_SMALL = -1003 };
enum { SCAN_STATE_CONTROL = 0, CMD_FRAME_PERIOD_CONTROL, SOFT_CONTROL, SWITCH_JOB, CAMERA_EXPOSURE,
       LASER_STATE, IO_LEVEL_SIGNAL_TRIGGER, POINT_CLOUD_LENGTH_SETTING, EXT_TRIGGER_SETTING,
       SCAN_MODE_SETTING, SCAN_FPS_SETTING, TRIGGER_SOURCE_SETTING, SCAN_ROI_SETTING, NO_NOTIFY = -1 };
const int UINT8TO_REAL_DATA = 0x1 << 1;

struct PointCloud {
    uint16_t width, height;
    std::vector<double> points;
};

struct Client {
    std::string ip;
    int pc_config;
    uint16_t control_port;
    bool connected;
    bool scanning = false;
    int scan_mode = 0;
    uint32_t job = 0;
    uint8_t laser = 1;
    int pc_len = DEFAULT_POINT_CLOUD_LENGTH;
    bool roi = false;
    double roi_range_x = 0, roi_range_z = 0, roi_start_x = 0, roi_start_z = 0;
    uint64_t line_no = 0;
    std::vector<std::vector<double>> lines;
    bool in_period = false;
    std::vector<std::vector<double>> period;
    std::vector<PointCloud> clouds;
    std::map<int, int> notifications;
};

bool g_init = false;
std::map<int, Client> g_clients;
int g_next_id = 1;
std::set<int8_t*> g_handed_out;

bool is_ipv4(const char* ip)
{
    in_addr addr;
    return ip != nullptr && inet_pton(AF_INET, ip, &addr) == 1;
}

bool answers(const std::string& ip)
{
    return ip.compare(0, 4, "127.") == 0;
}

Client new_client(const char* ip, int pc_config, uint16_t control_port)
{
    Client c;
    c.ip = ip;
    c.pc_config = pc_config;
    c.control_port = control_port;
    c.connected = answers(c.ip);
    return c;
}

// The client, or null with *ret set: RET_ERROR before init, RET_INVALID_PARAMETER for an
// unknown id.
Client* find(int id, int* ret)
{
    *ret = !g_init ? RET_ERROR : g_clients.count(id) ? RET_SUCCESS : RET_INVALID_PARAMETER;
    return *ret == RET_SUCCESS ? &g_clients[id] : nullptr;
}

void wait_us(int usecs)
{
    std::this_thread::sleep_for(std::chrono::microseconds(usecs > 0 ? usecs : 0));
}

template <typename Apply>
int command(int id, bool valid, int notify, Apply apply)
{
    int ret;
    Client* c = find(id, &ret);
    if (c == nullptr) return ret;
    if (!valid) return RET_INVALID_PARAMETER;
    if (!c->connected) return RET_ERROR;
    apply(*c);
    if (notify != NO_NOTIFY) c->notifications[notify]++;
    return RET_SUCCESS;
}

void take_line(Client& c)
{
    std::vector<double> line(c.pc_len);
    for (int x = 0; x < c.pc_len; x++) {
        double z = ((1000 + 100 * c.job + 10 * c.line_no + x) % 60000) / 100.0;
        bool in_roi = !c.roi || (x >= c.roi_start_x && x < c.roi_start_x + c.roi_range_x &&
                                 z >= c.roi_start_z && z <= c.roi_start_z + c.roi_range_z);
        line[x] = c.laser && in_roi ? z : INVALID_HEIGHT;
    }
    c.line_no++;
    c.lines.push_back(line);
    if (c.in_period) c.period.push_back(line);
}

int hand_out(flatbuffers::FlatBufferBuilder& builder, int8_t** buf, uint64_t* buf_size)
{
    int8_t* copy = new int8_t[builder.GetSize()];
    memcpy(copy, builder.GetBufferPointer(), builder.GetSize());
    g_handed_out.insert(copy);
    *buf = copy;
    *buf_size = builder.GetSize();
    return RET_SUCCESS;
}

template <typename Build>
int fetch(int id, int usecs, int8_t** buf, uint64_t* buf_size, Build build)
{
    int ret;
    Client* c = find(id, &ret);
    if (c == nullptr) return ret;
    if (usecs % 100 != 0) return RET_INVALID_PARAMETER;
    flatbuffers::FlatBufferBuilder builder;
    if (!build(*c, builder)) {
        wait_us(usecs);
        return RET_ERROR;
    }
    return hand_out(builder, buf, buf_size);
}

int wait_for(int id, uint8_t seconds, uint8_t* connected)
{
    int ret;
    Client* c = find(id, &ret);
    if (c == nullptr) return ret;
    if (!c->connected) wait_us(seconds * 100000);
    *connected = c->connected;
    return c->connected ? RET_SUCCESS : RET_ERROR;
}

int is_invalid(bool invalid, uint8_t* result)
{
    *result = invalid;
    return RET_SUCCESS;
}

} // namespace

SDK_API int get_version(int8_t* buffer_ptr, uint64_t* data_size)
{
    if (*data_size < sizeof(VERSION) - 1) return RET_BUFFER_TOO_SMALL;
    memcpy(buffer_ptr, VERSION, sizeof(VERSION) - 1);
    *data_size = sizeof(VERSION) - 1;
    return RET_SUCCESS;
}

SDK_API int init_soft_control_and_data_rec_client(const char* ip_address, int pc_config)
{
    if (!is_ipv4(ip_address)) return RET_INVALID_PARAMETER;
    g_clients.clear();
    g_clients[0] = new_client(ip_address, pc_config, 10061);
    g_next_id = 1;
    g_init = true;
    return RET_SUCCESS;
}

SDK_API int add_client(const char* ip_address, int pc_config, uint16_t control_port, uint16_t data_port, uint16_t notify_port)
{
    if (!g_init || !is_ipv4(ip_address) || control_port == 0 || data_port == 0 || notify_port == 0) return -1;
    for (auto& entry : g_clients)
        if (entry.second.ip == ip_address && entry.second.control_port == control_port) return -1;
    g_clients[g_next_id] = new_client(ip_address, pc_config, control_port);
    return g_next_id++;
}

SDK_API int wait_client_connect_server(uint8_t seconds, uint8_t* connected) { return wait_for(0, seconds, connected); }
SDK_API int wait_connected(int client_id, uint8_t seconds, uint8_t* connected) { return wait_for(client_id, seconds, connected); }

SDK_API int reconnect_to_server_by_id(int client_id)
{
    int ret;
    Client* c = find(client_id, &ret);
    if (c == nullptr) return ret;
    c->connected = answers(c->ip);
    return c->connected ? RET_SUCCESS : RET_ERROR;
}

SDK_API int reconnect_to_server() { return reconnect_to_server_by_id(0); }

SDK_API int get_connect_state_by_id(int client_id, uint8_t* connected, uint64_t* state_code)
{
    int ret;
    Client* c = find(client_id, &ret);
    if (c == nullptr) return ret;
    *connected = c->connected;
    *state_code = c->connected ? 0 : 1;
    return RET_SUCCESS;
}

SDK_API int get_connect_state(uint8_t* connected, uint64_t* state_code) { return get_connect_state_by_id(0, connected, state_code); }

SDK_API int try_get_profile_data_by_id(int client_id, int usecs, int8_t** buf, uint64_t* buf_size)
{
    return fetch(client_id, usecs, buf, buf_size, [](Client& c, flatbuffers::FlatBufferBuilder& b) {
        if (c.scanning && c.scan_mode == 0) take_line(c);
        if (c.lines.empty()) return false;
        std::vector<flatbuffers::Offset<syranor::fb::FrameProfile>> frames;
        for (auto& line : c.lines) frames.push_back(syranor::fb::CreateFrameProfile(b, b.CreateVector(line)));
        b.Finish(syranor::fb::CreateFrameProfiles(b, b.CreateVector(frames)));
        c.lines.clear();
        return true;
    });
}

SDK_API int try_get_profile_data(int usecs, int8_t** buf, uint64_t* buf_size) { return try_get_profile_data_by_id(0, usecs, buf, buf_size); }

SDK_API int try_get_point_cloud_data_by_id(int client_id, int usecs, int8_t** buf, uint64_t* buf_size)
{
    return fetch(client_id, usecs, buf, buf_size, [](Client& c, flatbuffers::FlatBufferBuilder& b) {
        if (c.clouds.empty()) return false;
        std::vector<flatbuffers::Offset<syranor::fb::FramePointCloud>> frames;
        for (auto& cloud : c.clouds) {
            flatbuffers::Offset<flatbuffers::Vector<uint16_t>> uint16_points = 0;
            flatbuffers::Offset<flatbuffers::Vector<double>> double_points = 0;
            if (c.pc_config & UINT8TO_REAL_DATA) {
                double_points = b.CreateVector(cloud.points);
            } else {
                std::vector<uint16_t> raw;
                for (double z : cloud.points) raw.push_back(z == INVALID_HEIGHT ? INVALID_RAW : (uint16_t)(z * 100 + 0.5));
                uint16_points = b.CreateVector(raw);
            }
            frames.push_back(syranor::fb::CreateFramePointCloud(b, uint16_points, double_points, cloud.width, cloud.height));
        }
        b.Finish(syranor::fb::CreateFramePointClouds(b, b.CreateVector(frames)));
        c.clouds.clear();
        return true;
    });
}

SDK_API int try_get_point_cloud_data(int usecs, int8_t** buf, uint64_t* buf_size) { return try_get_point_cloud_data_by_id(0, usecs, buf, buf_size); }

SDK_API int is_invalid_value_in_profile(double value, uint8_t* result) { return is_invalid(value == INVALID_HEIGHT, result); }
SDK_API int is_invalid_uint16_t_value_in_point_cloud(uint16_t value, uint8_t* result) { return is_invalid(value == INVALID_RAW, result); }
SDK_API int is_invalid_double_value_in_point_cloud(double value, uint8_t* result) { return is_invalid(value == INVALID_HEIGHT, result); }

SDK_API int free_data_memory(int8_t* buf)
{
    if (g_handed_out.erase(buf) == 0) return RET_INVALID_PARAMETER;
    delete[] buf;
    return RET_SUCCESS;
}

SDK_API int start_scan_by_id(int client_id)
{
    return command(client_id, true, SCAN_STATE_CONTROL, [](Client& c) { c.scanning = true; });
}

SDK_API int stop_scan_by_id(int client_id)
{
    return command(client_id, true, SCAN_STATE_CONTROL, [](Client& c) { c.scanning = false; });
}

SDK_API int frame_period_start_by_id(int client_id)
{
    return command(client_id, true, CMD_FRAME_PERIOD_CONTROL, [](Client& c) {
        c.in_period = true;
        c.period.clear();
    });
}

SDK_API int frame_period_end_by_id(int client_id)
{
    return command(client_id, true, CMD_FRAME_PERIOD_CONTROL, [](Client& c) {
        if (!c.in_period) return;
        PointCloud cloud{(uint16_t)(c.period.empty() ? c.pc_len : c.period[0].size()), (uint16_t)c.period.size(), {}};
        for (auto& line : c.period) cloud.points.insert(cloud.points.end(), line.begin(), line.end());
        c.clouds.push_back(cloud);
        c.in_period = false;
        c.period.clear();
    });
}

SDK_API int switch_job_by_index_by_id(int client_id, uint32_t job_index)
{
    return command(client_id, job_index <= 24, SWITCH_JOB, [=](Client& c) { c.job = job_index; });
}

SDK_API int exc_soft_trigger_by_id(int client_id)
{
    return command(client_id, true, SOFT_CONTROL, [](Client& c) {
        if (c.scanning) take_line(c);
    });
}

SDK_API int set_point_cloud_length_by_id(int client_id, double pc_len)
{
    return command(client_id, pc_len >= 1 && pc_len <= 65535, POINT_CLOUD_LENGTH_SETTING, [=](Client& c) { c.pc_len = (int)pc_len; });
}

SDK_API int set_ext_trigger_by_id(int client_id, int enable)
{
    return command(client_id, enable == 0 || enable == 1, EXT_TRIGGER_SETTING, [](Client&) {});
}

SDK_API int set_scan_mode_by_id(int client_id, int scan_mode)
{
    return command(client_id, scan_mode >= 0 && scan_mode <= 2, SCAN_MODE_SETTING, [=](Client& c) { c.scan_mode = scan_mode; });
}

SDK_API int set_scan_fps_by_id(int client_id, float scan_fps)
{
    return command(client_id, scan_fps > 0, SCAN_FPS_SETTING, [](Client&) {});
}

SDK_API int set_trigger_source_by_id(int client_id, int trigger_source)
{
    return command(client_id, trigger_source >= 0 && trigger_source <= 2, TRIGGER_SOURCE_SETTING, [](Client&) {});
}

SDK_API int start_scan() { return start_scan_by_id(0); }
SDK_API int stop_scan() { return stop_scan_by_id(0); }
SDK_API int frame_period_start() { return frame_period_start_by_id(0); }
SDK_API int frame_period_end() { return frame_period_end_by_id(0); }
SDK_API int switch_job_by_index(uint32_t job_index) { return switch_job_by_index_by_id(0, job_index); }
SDK_API int set_point_cloud_length(double pc_len) { return set_point_cloud_length_by_id(0, pc_len); }
SDK_API int set_ext_trigger(int enable) { return set_ext_trigger_by_id(0, enable); }
SDK_API int set_scan_mode(int scan_mode) { return set_scan_mode_by_id(0, scan_mode); }
SDK_API int set_scan_fps(float scan_fps) { return set_scan_fps_by_id(0, scan_fps); }
SDK_API int set_trigger_source(int trigger_source) { return set_trigger_source_by_id(0, trigger_source); }

SDK_API int reboot_sensor_by_id(int client_id)
{
    return command(client_id, true, NO_NOTIFY, [](Client& c) {
        c.connected = false;
        c.scanning = false;
        c.in_period = false;
        c.period.clear();
        c.lines.clear();
        c.clouds.clear();
        c.notifications.clear();
    });
}

SDK_API int set_camera_exposure_by_id(int client_id, uint32_t)
{
    return command(client_id, true, CAMERA_EXPOSURE, [](Client&) {});
}

SDK_API int set_laser_state_by_id(int client_id, uint8_t laser_state)
{
    return command(client_id, laser_state <= 1, LASER_STATE, [=](Client& c) { c.laser = laser_state; });
}

SDK_API int trigger_io_level_signal_by_id(int client_id, uint8_t)
{
    return command(client_id, true, IO_LEVEL_SIGNAL_TRIGGER, [](Client&) {});
}

SDK_API int set_scan_roi_by_id(int client_id, int, double range_x, double range_z, double start_x, double start_z)
{
    return command(client_id, range_x > 0 && range_z > 0, SCAN_ROI_SETTING, [=](Client& c) {
        c.roi = true;
        c.roi_range_x = range_x;
        c.roi_range_z = range_z;
        c.roi_start_x = start_x;
        c.roi_start_z = start_z;
    });
}

SDK_API int try_get_cmd_exc_notify_state_by_id(int client_id, int cmd_type, uint8_t* result, int usecs)
{
    int ret;
    Client* c = find(client_id, &ret);
    if (c == nullptr) return ret;
    if (usecs % 100 != 0) return RET_INVALID_PARAMETER;
    *result = c->notifications[cmd_type] > 0;
    if (!*result) {
        wait_us(usecs);
        return RET_ERROR;
    }
    c->notifications[cmd_type]--;
    return RET_SUCCESS;
}

SDK_API int try_get_cmd_exc_notify_state(int cmd_type, uint8_t* result, int usecs) { return try_get_cmd_exc_notify_state_by_id(0, cmd_type, result, usecs); }

SDK_API int un_init_soft_control_and_data_rec_client()
{
    if (!g_init) return RET_ERROR;
    g_clients.clear();
    g_init = false;
    return RET_SUCCESS;
}

SDK_API int remove_client(int client_id)
{
    int ret;
    if (find(client_id, &ret) != nullptr) g_clients.erase(client_id);
    return ret;
}

SDK_API int clear_clients()
{
    if (!g_init) return RET_ERROR;
    g_clients.clear();
    return RET_SUCCESS;
}
