/*
 * Stand-in for the Intelektron board library (libitkcom.dll), built as libitkcom.so for Mono.
 * It is not the vendor's library: each link is a TCP connection to a board simulator
 * (simulador_placa.py). Every command the program sends goes to the board as one text line,
 * fields separated by '|'; the board's lines are turned into the program's callbacks:
 *   board -> program:  READ|source_id|access_id|E or S    a card read (user callback)
 *                      INPUT|input_id|event_code          auxiliary input (input callback)
 *                      LINK|cause                          link event (connection callback)
 *   closing the connection from the board side gives the connection callback with cause 1.
 * Per link it keeps what the program reads back: users, templates and config numbers.
 * Struct layouts mirror CapaEntidades_PELLEREN.Estructuras (Pack = 1).
 */
#include <arpa/inet.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

#pragma pack(push, 1)
typedef struct { uint16_t year; uint8_t month, day, hour, minute, second; } Fecha;
typedef struct {
    char user_id[17], user_name[17], user_msg[17];
    uint32_t password; uint8_t status, sec_level; uint32_t access_id; uint16_t access_ctl;
    uint8_t schedule_id, bio_count, panic_code; uint32_t mask_fields;
} Usuario;
typedef struct { uint16_t source_id; uint32_t access_id; uint8_t direction; Fecha date_time; } EventoUsuario;
typedef struct { uint8_t input_id, event_code; Fecha date_time; } EventoEntradaAuxiliar;
typedef struct { Fecha date_time; Usuario user_info; uint8_t print_enable; } RespuestaEventoUsuario;
typedef struct { uint8_t line, pos, cmd_line, cmd_pos, font; char data[41]; } ITK_DSP_MSG_INFO;
#pragma pack(pop)

typedef void (*cb_user)(uintptr_t, uint32_t, uint16_t, EventoUsuario *);
typedef void (*cb_input)(uintptr_t, uint32_t, uint16_t, EventoEntradaAuxiliar *);
typedef void (*cb_conn)(uintptr_t, uint32_t, uint32_t);

#define MAX_LINKS 64
#define MAX_USERS 4096
#define MAX_TEMPLATES 1024
#define MAX_CFG 256

typedef struct { uint32_t access_id; uint8_t id; uint32_t size; uint8_t data[1024]; } Plantilla;
typedef struct {
    int fd, closing, refs; uint16_t node; uintptr_t args;
    cb_user on_user; cb_input on_input; cb_conn on_conn;
    pthread_t reader; pthread_mutex_t mtx;
    uint32_t users[MAX_USERS]; int n_users;
    Plantilla *tpl; int n_tpl;
    uint32_t cfg_id[MAX_CFG], cfg_val[MAX_CFG]; int n_cfg;
} Link;

static Link *links[MAX_LINKS + 1];

static Link *L(uint32_t h) { return (h >= 1 && h <= MAX_LINKS) ? links[h] : NULL; }

static uint32_t send_line(uint32_t h, const char *fmt, ...) __attribute__((format(printf, 2, 3)));
static uint32_t send_line(uint32_t h, const char *fmt, ...)
{
    Link *l = L(h);
    if (!l) return 1;
    char buf[4096];
    va_list ap;
    va_start(ap, fmt);
    int n = vsnprintf(buf, sizeof buf - 1, fmt, ap);
    va_end(ap);
    if (n > (int)sizeof buf - 2) n = sizeof buf - 2;
    buf[n++] = '\n';
    pthread_mutex_lock(&l->mtx);
    ssize_t w = send(l->fd, buf, n, MSG_NOSIGNAL);
    pthread_mutex_unlock(&l->mtx);
    return w == n ? 0 : 1;
}

static Fecha ahora(void)
{
    time_t t = time(NULL);
    struct tm tm;
    localtime_r(&t, &tm);
    Fecha f = { tm.tm_year + 1900, tm.tm_mon + 1, tm.tm_mday, tm.tm_hour, tm.tm_min, tm.tm_sec };
    return f;
}

/* The link is freed by the last of its reader thread and itk_close: the program may close a
 * link from inside one of its callbacks, so itk_close never waits for the reader. */
static void soltar(Link *l)
{
    if (__sync_sub_and_fetch(&l->refs, 1) == 0) {
        close(l->fd);
        free(l->tpl);
        free(l);
    }
}

static void *lector(void *p)
{
    uint32_t h = (uint32_t)(uintptr_t)p;
    Link *l = links[h];
    char buf[1024];
    size_t len = 0;
    for (;;) {
        ssize_t r = recv(l->fd, buf + len, sizeof buf - 1 - len, 0);
        if (r <= 0) break;
        len += r;
        buf[len] = 0;
        char *nl;
        while ((nl = strchr(buf, '\n'))) {
            *nl = 0;
            unsigned a, b; char dir;
            if (sscanf(buf, "READ|%u|%u|%c", &a, &b, &dir) == 3 && l->on_user) {
                EventoUsuario ev = { (uint16_t)a, b, (uint8_t)(dir == 'S' ? 0xC9 : 0xC8), ahora() };
                l->on_user(l->args, h, l->node, &ev);
            } else if (sscanf(buf, "INPUT|%u|%u", &a, &b) == 2 && l->on_input) {
                EventoEntradaAuxiliar ev = { (uint8_t)a, (uint8_t)b, ahora() };
                l->on_input(l->args, h, l->node, &ev);
            } else if (sscanf(buf, "LINK|%u", &a) == 1 && l->on_conn) {
                l->on_conn(l->args, h, a);
            }
            len -= (nl + 1 - buf);
            memmove(buf, nl + 1, len + 1);
        }
    }
    if (!l->closing && l->on_conn) l->on_conn(l->args, h, 1);
    soltar(l);
    return NULL;
}

uint32_t itk_init(const char *log_fname, uint32_t log_level) { (void)log_fname; (void)log_level; return 0; }
uint32_t itk_uninit(void) { return 0; }
uint32_t itk_set_keepalive(uint32_t timeout, uint32_t retry, uint32_t dest_node) { (void)timeout; (void)retry; (void)dest_node; return 0; }

uint32_t itk_open(uint32_t *error_code, uint16_t source_node, int8_t packet_protocol, const char *conn_string, uint32_t timeout,
                  uintptr_t callback_args, cb_user callback_user, cb_input callback_aux_input, cb_conn callback_conn)
{
    (void)source_node; (void)packet_protocol;
    char ip[64] = {0};
    unsigned port = 0;
    struct sockaddr_in sa = { .sin_family = AF_INET };
    if (sscanf(conn_string, "%63[^:]:%u", ip, &port) != 2 || inet_pton(AF_INET, ip, &sa.sin_addr) != 1) { *error_code = 2; return 0; }
    sa.sin_port = htons(port);
    int fd = socket(AF_INET, SOCK_STREAM, 0);
    struct timeval tv = { timeout / 1000, (timeout % 1000) * 1000 };
    setsockopt(fd, SOL_SOCKET, SO_SNDTIMEO, &tv, sizeof tv);
    if (connect(fd, (struct sockaddr *)&sa, sizeof sa) != 0) { close(fd); *error_code = 1; return 0; }
    for (uint32_t h = 1; h <= MAX_LINKS; h++) {
        if (links[h]) continue;
        Link *l = calloc(1, sizeof *l);
        l->fd = fd; l->node = 1; l->args = callback_args; l->refs = 2;
        l->on_user = callback_user; l->on_input = callback_aux_input; l->on_conn = callback_conn;
        l->tpl = calloc(MAX_TEMPLATES, sizeof(Plantilla));
        pthread_mutex_init(&l->mtx, NULL);
        links[h] = l;
        pthread_create(&l->reader, NULL, lector, (void *)(uintptr_t)h);
        pthread_detach(l->reader);
        *error_code = 0;
        send_line(h, "OPEN|%s", conn_string);
        return h;
    }
    close(fd);
    *error_code = 3;
    return 0;
}

uint32_t itk_close(uint32_t h_link)
{
    Link *l = L(h_link);
    if (!l) return 1;
    send_line(h_link, "CLOSE");
    links[h_link] = NULL;
    l->closing = 1;
    shutdown(l->fd, SHUT_RDWR);
    soltar(l);
    return 0;
}

uint32_t itk_set_rcv_timeout(uint32_t h_link, uint32_t timeout) { return send_line(h_link, "RCV_TIMEOUT|%u", timeout); }
uint32_t itk_set_snd_timeout(uint32_t h_link, uint32_t timeout) { return send_line(h_link, "SND_TIMEOUT|%u", timeout); }

uint32_t itk_display_msg(uint32_t h_link, uint16_t dest_node, uint16_t count, ITK_DSP_MSG_INFO *dsp_msg, uint32_t timer, uint16_t *shows)
{
    char buf[512];
    int n = snprintf(buf, sizeof buf, "DISPLAY|node=%u|timer=%u", dest_node, timer);
    for (int i = 0; i < count && n < (int)sizeof buf; i++)
        n += snprintf(buf + n, sizeof buf - n, "|L%u=%.41s", dsp_msg[i].line, dsp_msg[i].data);
    if (shows) *shows = 1;
    return send_line(h_link, "%s", buf);
}

uint32_t itk_rele_control(uint32_t h_link, uint16_t dest_node, uint8_t rele_id, uint8_t time_mode)
{ return send_line(h_link, "RELE|node=%u|id=%u|mode=%u", dest_node, rele_id, time_mode); }

uint32_t itk_set_time(uint32_t h_link, uint16_t dest_node, Fecha *f)
{ return send_line(h_link, "TIME|node=%u|%04u-%02u-%02u %02u:%02u:%02u", dest_node, f->year, f->month, f->day, f->hour, f->minute, f->second); }

uint32_t itk_get_info(uint32_t h_link, uint16_t dest_node, const char *request, char *answer)
{
    Link *l = L(h_link);
    (void)dest_node;
    if (!l) return 1;
    if (strcmp(request, "users") == 0) sprintf(answer, "users=%d", l->n_users);
    else answer[0] = 0;
    return 0;
}

uint32_t itk_answer_user_event(uint32_t h_link, uint16_t dest_node, RespuestaEventoUsuario *r)
{
    return send_line(h_link, "ANSWER|node=%u|access=%u|status=%u|msg=%.16s|name=%.16s", dest_node, r->user_info.access_id,
                     r->user_info.status, r->user_info.user_msg, r->user_info.user_name);
}

static int buscar_usuario(Link *l, uint32_t access_id)
{
    for (int i = 0; i < l->n_users; i++) if (l->users[i] == access_id) return i;
    return -1;
}

uint32_t itk_add_user(uint32_t h_link, uint16_t dest_node, uint16_t record_index, uint16_t records_to_add, Usuario *u, uint32_t *records_added)
{
    Link *l = L(h_link);
    (void)record_index;
    if (!l) return 1;
    *records_added = 0;
    for (int i = 0; i < records_to_add; i++) {
        if (buscar_usuario(l, u[i].access_id) < 0 && l->n_users < MAX_USERS) l->users[l->n_users++] = u[i].access_id;
        send_line(h_link, "ADD_USER|node=%u|id=%.16s|access=%u|status=%u|name=%.16s|msg=%.16s", dest_node, u[i].user_id, u[i].access_id,
                  u[i].status, u[i].user_name, u[i].user_msg);
        (*records_added)++;
    }
    return 0;
}

uint32_t itk_del_user(uint32_t h_link, uint16_t dest_node, uint16_t record_index, uint16_t records_to_delete, Usuario *u, uint32_t *records_deleted)
{
    Link *l = L(h_link);
    (void)record_index; (void)records_to_delete;
    if (!l) return 1;
    int i = buscar_usuario(l, u->access_id);
    *records_deleted = i >= 0;
    if (i >= 0) l->users[i] = l->users[--l->n_users];
    return send_line(h_link, "DEL_USER|node=%u|access=%u", dest_node, u->access_id);
}

uint32_t itk_get_num_cfg(uint32_t h_link, uint16_t dest_node, uint16_t num_size, uint32_t num_id, uint32_t *num_val)
{
    Link *l = L(h_link);
    (void)dest_node; (void)num_size;
    if (!l) return 1;
    *num_val = 0;
    for (int i = 0; i < l->n_cfg; i++) if (l->cfg_id[i] == num_id) *num_val = l->cfg_val[i];
    return 0;
}

uint32_t itk_set_num_cfg(uint32_t h_link, uint16_t dest_node, uint16_t num_size, uint32_t num_id, uint32_t num_val)
{
    Link *l = L(h_link);
    if (!l) return 1;
    int i = 0;
    while (i < l->n_cfg && l->cfg_id[i] != num_id) i++;
    if (i == l->n_cfg && l->n_cfg < MAX_CFG) l->n_cfg++;
    if (i < MAX_CFG) { l->cfg_id[i] = num_id; l->cfg_val[i] = num_val; }
    return send_line(h_link, "SET_CFG|node=%u|size=%u|id=%u|val=%u", dest_node, num_size, num_id, num_val);
}

uint32_t itk_reset_node(uint32_t h_link, uint16_t dest_node, uint32_t device_id, uint32_t sub_id)
{ return send_line(h_link, "RESET|node=%u|device=%u|sub=%u", dest_node, device_id, sub_id); }

static Plantilla *buscar_plantilla(Link *l, uint32_t access_id, uint8_t id)
{
    for (int i = 0; i < l->n_tpl; i++) if (l->tpl[i].access_id == access_id && l->tpl[i].id == id) return &l->tpl[i];
    return NULL;
}

uint32_t itk_write_template(uint32_t h_link, uint16_t dest_node, uint16_t sensor_id, uint32_t access_id, uint8_t template_id, uint8_t *data, uint32_t size)
{
    Link *l = L(h_link);
    if (!l) return 1;
    Plantilla *p = buscar_plantilla(l, access_id, template_id);
    if (!p && l->n_tpl < MAX_TEMPLATES) p = &l->tpl[l->n_tpl++];
    if (p) {
        p->access_id = access_id; p->id = template_id;
        p->size = size > sizeof p->data ? sizeof p->data : size;
        memcpy(p->data, data, p->size);
    }
    char hex[2 * 1024 + 1] = {0};
    for (uint32_t i = 0; i < size && i < 1024; i++) sprintf(hex + 2 * i, "%02X", data[i]);
    return send_line(h_link, "WRITE_TEMPLATE|node=%u|sensor=%u|access=%u|id=%u|size=%u|data=%s", dest_node, sensor_id, access_id, template_id, size, hex);
}

uint32_t itk_read_template(uint32_t h_link, uint16_t dest_node, uint16_t sensor_id, uint32_t access_id, uint8_t template_id, uint8_t *data, uint32_t size)
{
    Link *l = L(h_link);
    (void)dest_node; (void)sensor_id;
    if (!l) return 0;
    Plantilla *p = buscar_plantilla(l, access_id, template_id);
    if (!p) return 0;
    memcpy(data, p->data, p->size < size ? p->size : size);
    return 1;
}

uint32_t itk_del_template(uint32_t h_link, uint16_t dest_node, uint16_t sensor_id, uint32_t access_id, uint8_t template_id)
{
    Link *l = L(h_link);
    if (!l) return 1;
    Plantilla *p = buscar_plantilla(l, access_id, template_id);
    if (p) *p = l->tpl[--l->n_tpl];
    return send_line(h_link, "DEL_TEMPLATE|node=%u|sensor=%u|access=%u|id=%u", dest_node, sensor_id, access_id, template_id);
}

uint32_t itk_block_node(uint32_t h_link, uint16_t dest_node, uint16_t cause_id)
{ return send_line(h_link, "BLOCK|node=%u|cause=%u", dest_node, cause_id); }

uint32_t itk_flush_table(uint32_t h_link, uint16_t dest_node, uint8_t table_id)
{
    Link *l = L(h_link);
    if (!l) return 1;
    l->n_users = 0;
    return send_line(h_link, "FLUSH_TABLE|node=%u|table=%u", dest_node, table_id);
}

uint32_t itk_flush_templates(uint32_t h_link, uint16_t dest_node, uint16_t sensor_id)
{
    Link *l = L(h_link);
    if (!l) return 1;
    l->n_tpl = 0;
    return send_line(h_link, "FLUSH_TEMPLATES|node=%u|sensor=%u", dest_node, sensor_id);
}
