/*
 * Stand-in for AudRecord.dll, the native audio recording engine, and for the few Windows
 * calls that AudRecordCLI makes on its way (LoadLibraryW, LoadStringW, FreeLibrary,
 * FormatMessageW, LocalFree, CoTaskMemFree). The real engine records Windows audio
 * endpoints through the WMA encoder; this one offers tone generators as mixers and writes
 * plain PCM WAV, in real time, to files and to network clients on loopback.
 * The build compiles it with gcc; Mono finds it through AudRecordCLI.dll.config.
 */
#include <errno.h>
#include <fcntl.h>
#include <math.h>
#include <netinet/in.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t WCHAR;
typedef int32_t HRESULT;

#define S_OK                    ((HRESULT)0)
#define E_POINTER               ((HRESULT)0x80004003)
#define E_OUTOFMEMORY           ((HRESULT)0x8007000E)
#define E_INVALIDARG            ((HRESULT)0x80070057)
#define HRESULT_FROM_WIN32(x)   ((HRESULT)(0x80070000u | (x)))
#define AUDREC_E_RECORDING      ((HRESULT)0x80040201)
#define AUDREC_E_NOT_RECORDING  ((HRESULT)0x80040202)
#define AUDREC_E_UNKNOWN_TARGET ((HRESULT)0x80040203)

/* the engine's string table, read through LoadStringW: ids are the low words of its codes */
static const struct { unsigned id; const char *text; } strings[] = {
	{ 0x201, "The recorder is already recording." },
	{ 0x202, "The recorder is not recording." },
	{ 0x203, "The target does not belong to this recorder." },
};

/* the system's message table, read through FormatMessageW, for the system codes returned here */
static const struct { HRESULT hr; const char *text; } messages[] = {
	{ E_POINTER, "A pointer that is needed is null." },
	{ E_OUTOFMEMORY, "There is not enough memory for this operation." },
	{ E_INVALIDARG, "An argument is out of its range." },
	{ HRESULT_FROM_WIN32(3), "The folder of the path cannot be found." },
	{ HRESULT_FROM_WIN32(5), "Access to the file or port is denied." },
	{ HRESULT_FROM_WIN32(31), "The system failed to do the operation." },
	{ HRESULT_FROM_WIN32(10048), "The network port is already in use." },
};

static HRESULT from_errno(int e)
{
	switch (e) {
	case ENOENT: case ENOTDIR: return HRESULT_FROM_WIN32(3);
	case EACCES: case EPERM: case EROFS: return HRESULT_FROM_WIN32(5);
	case EADDRINUSE: return HRESULT_FROM_WIN32(10048);
	case ENOMEM: return E_OUTOFMEMORY;
	default: return HRESULT_FROM_WIN32(31);
	}
}

/* copies ASCII text into UTF-16, at most max units with the terminator; returns its length */
static int widen(const char *s, WCHAR *out, int max)
{
	int n = 0;
	for (; s[n] && n < max - 1; n++)
		out[n] = (unsigned char)s[n];
	out[n] = 0;
	return n;
}

/* a UTF-16 path as UTF-8, for the C library */
static char *narrow(const WCHAR *w)
{
	size_t n = 0;
	while (w[n])
		n++;
	unsigned char *s = malloc(n * 3 + 1), *p = s;
	if (!s)
		return NULL;
	for (size_t i = 0; i < n; i++) {
		uint32_t c = w[i];
		if (c >= 0xD800 && c < 0xDC00 && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
		if (c < 0x80) {
			*p++ = c;
		} else if (c < 0x800) {
			*p++ = 0xC0 | c >> 6;
			*p++ = 0x80 | (c & 0x3F);
		} else if (c < 0x10000) {
			*p++ = 0xE0 | c >> 12;
			*p++ = 0x80 | (c >> 6 & 0x3F);
			*p++ = 0x80 | (c & 0x3F);
		} else {
			*p++ = 0xF0 | c >> 18;
			*p++ = 0x80 | (c >> 12 & 0x3F);
			*p++ = 0x80 | (c >> 6 & 0x3F);
			*p++ = 0x80 | (c & 0x3F);
		}
	}
	*p = 0;
	return (char *)s;
}

/* ---- mixers: each one a tone generator ---- */

typedef struct { const WCHAR *name; double frequency; } Mixer;

static const Mixer mixers[] = {
	{ u"Stand-in mixer 1 (440 Hz tone)", 440 },
	{ u"Stand-in mixer 2 (1000 Hz tone)", 1000 },
};
#define MIXER_COUNT (sizeof mixers / sizeof *mixers)

typedef struct _EndpointArray {
	uint32_t count;
	const WCHAR **names;
	const void **endpoints;
} _EndpointArray;

HRESULT GetAudioEndpoints(_EndpointArray **out)
{
	if (!out)
		return E_POINTER;
	_EndpointArray *a = malloc(sizeof *a + MIXER_COUNT * 2 * sizeof(void *));
	if (!a)
		return E_OUTOFMEMORY;
	a->count = MIXER_COUNT;
	a->names = (const WCHAR **)(a + 1);
	a->endpoints = (const void **)(a->names + MIXER_COUNT);
	for (size_t i = 0; i < MIXER_COUNT; i++) {
		a->names[i] = mixers[i].name;
		a->endpoints[i] = &mixers[i];
	}
	*out = a;
	return S_OK;
}

void FreeAudioEndpoints(_EndpointArray *endpoints)
{
	free(endpoints);
}

/* ---- codecs: PCM WAV in the place of WMA; a configuration stays valid after the list is freed ---- */

typedef struct _CodecConfiguration {
	const WCHAR *name;
	uint32_t samplesPerSec;
	uint16_t channels;
	uint16_t bitsPerSample;
} _CodecConfiguration;

typedef struct _CodecConfigs {
	const WCHAR *codecName;
	uint32_t count;
	const _CodecConfiguration *configs;
	struct _CodecConfigs *next;
} _CodecConfigs;

static const _CodecConfiguration pcm16[] = {
	{ u"PCM WAV 44100 Hz, stereo, 16 bit", 44100, 2, 16 },
	{ u"PCM WAV 22050 Hz, mono, 16 bit", 22050, 1, 16 },
};
static const _CodecConfiguration pcm8[] = {
	{ u"PCM WAV 11025 Hz, mono, 8 bit", 11025, 1, 8 },
	{ u"PCM WAV 8000 Hz, stereo, 8 bit", 8000, 2, 8 },
};
static const _CodecConfigs codecs[] = {
	{ u"PCM WAV 16 bit (stand-in for WMA)", 2, pcm16, NULL },
	{ u"PCM WAV 8 bit (stand-in for WMA)", 2, pcm8, NULL },
};

void FreeWMACodecConfigs(_CodecConfigs *configs)
{
	while (configs) {
		_CodecConfigs *next = configs->next;
		free(configs);
		configs = next;
	}
}

HRESULT GetWMACodecConfigs(_CodecConfigs **out)
{
	if (!out)
		return E_POINTER;
	*out = NULL;
	for (size_t i = sizeof codecs / sizeof *codecs; i-- > 0;) {
		_CodecConfigs *c = malloc(sizeof *c);
		if (!c) {
			FreeWMACodecConfigs(*out);
			*out = NULL;
			return E_OUTOFMEMORY;
		}
		*c = codecs[i];
		c->next = *out;
		*out = c;
	}
	return S_OK;
}

/* ---- the recorder ---- */

typedef struct Target {
	struct Target *next;
	char *path;          /* file, or the network target's archive; NULL for none */
	FILE *file;          /* open while the file is being written */
	uint32_t bytes;      /* sample data in the file */
	int listener;        /* network port, or -1 */
	uint32_t maxClients; /* 0: no limit */
	int *clients;
	size_t clientCount;
} Target;

typedef struct IAudRecord IAudRecord;

typedef struct {
	HRESULT (*ChangeCodec)(IAudRecord *, const _CodecConfiguration *);
	HRESULT (*AddFileTarget)(IAudRecord *, const WCHAR *, void **);
	HRESULT (*AddNetworkBroadcastTarget)(IAudRecord *, uint32_t *, uint32_t, int32_t, const WCHAR *,
		WCHAR **, void **);
	HRESULT (*RemoveTarget)(IAudRecord *, void *);
	HRESULT (*Record)(IAudRecord *, const void *);
	HRESULT (*TogglePause)(IAudRecord *, int32_t *);
	HRESULT (*Stop)(IAudRecord *);
} IAudRecordVtbl;

struct IAudRecord {
	const IAudRecordVtbl *vtbl;
	const _CodecConfiguration *config;
	pthread_mutex_t lock;
	Target *targets;
	const Mixer *mixer;
	pthread_t thread;
	int recording, paused, stopping;
	uint64_t frames;     /* made in this recording */
};

static void wav_header(uint8_t *h, const _CodecConfiguration *c, uint32_t bytes)
{
	uint32_t align = c->channels * c->bitsPerSample / 8;
	uint32_t v[] = { 0x46464952, 36 + bytes, 0x45564157, 0x20746D66, 16,
		1 | (uint32_t)c->channels << 16, c->samplesPerSec, c->samplesPerSec * align,
		align | (uint32_t)c->bitsPerSample << 16, 0x61746164, bytes };
	for (int i = 0; i < 11; i++)
		for (int b = 0; b < 4; b++)
			h[i * 4 + b] = v[i] >> (8 * b);
}

static HRESULT open_file(IAudRecord *r, Target *t)
{
	uint8_t h[44];
	t->file = fopen(t->path, "wb");
	if (!t->file)
		return from_errno(errno);
	t->bytes = 0;
	wav_header(h, r->config, 0);
	fwrite(h, 1, sizeof h, t->file);
	return S_OK;
}

/* ends what the target is writing: the file gets its sizes, the clients are let go */
static void finish(IAudRecord *r, Target *t)
{
	if (t->file) {
		uint8_t h[44];
		wav_header(h, r->config, t->bytes);
		fseek(t->file, 0, SEEK_SET);
		fwrite(h, 1, sizeof h, t->file);
		fclose(t->file);
		t->file = NULL;
	}
	for (size_t i = 0; i < t->clientCount; i++) {
		char drain[512];
		shutdown(t->clients[i], SHUT_WR);
		while (recv(t->clients[i], drain, sizeof drain, MSG_DONTWAIT) > 0)
			;
		close(t->clients[i]);
	}
	t->clientCount = 0;
}

static void free_target(IAudRecord *r, Target *t)
{
	finish(r, t);
	if (t->listener >= 0)
		close(t->listener);
	free(t->clients);
	free(t->path);
	free(t);
}

/* takes the clients waiting on a network target: each gets the answer and the stream's header */
static void accept_clients(IAudRecord *r, Target *t)
{
	static const char answer[] = "HTTP/1.0 200 OK\r\nContent-Type: audio/wav\r\n\r\n";
	uint8_t h[44];
	int fd;
	wav_header(h, r->config, 0xFFFFFFFF - 36);
	while ((fd = accept(t->listener, NULL, NULL)) >= 0) {
		int *clients = t->maxClients && t->clientCount >= t->maxClients ? NULL :
			realloc(t->clients, (t->clientCount + 1) * sizeof *clients);
		if (clients)
			t->clients = clients;
		if (clients && send(fd, answer, sizeof answer - 1, MSG_NOSIGNAL) >= 0 &&
			send(fd, h, sizeof h, MSG_NOSIGNAL) >= 0)
			t->clients[t->clientCount++] = fd;
		else
			close(fd);
	}
}

static void write_targets(IAudRecord *r, const uint8_t *data, size_t len)
{
	for (Target *t = r->targets; t; t = t->next) {
		if (t->file) {
			fwrite(data, 1, len, t->file);
			t->bytes += len;
		}
		for (size_t i = 0; i < t->clientCount;) {
			if (send(t->clients[i], data, len, MSG_NOSIGNAL | MSG_DONTWAIT) == (ssize_t)len) {
				i++;
			} else { /* gone or too slow: let it go */
				close(t->clients[i]);
				t->clients[i] = t->clients[--t->clientCount];
			}
		}
	}
}

/* makes the mixer's tone for the frames that are due and hands them to every target */
static void make_samples(IAudRecord *r, size_t count)
{
	const _CodecConfiguration *c = r->config;
	uint8_t buffer[4096], *p;
	size_t frameSize = c->channels * c->bitsPerSample / 8, chunk = sizeof buffer / frameSize;
	while (count > 0) {
		size_t n = count < chunk ? count : chunk;
		p = buffer;
		for (size_t i = 0; i < n; i++, r->frames++) {
			double v = 0.5 * sin(2 * M_PI * r->mixer->frequency * r->frames / c->samplesPerSec);
			for (int ch = 0; ch < c->channels; ch++) {
				if (c->bitsPerSample == 8) {
					*p++ = (uint8_t)lrint(128 + 127 * v);
				} else {
					int16_t s = (int16_t)lrint(32767 * v);
					*p++ = s & 0xFF;
					*p++ = (uint16_t)s >> 8;
				}
			}
		}
		write_targets(r, buffer, n * frameSize);
		count -= n;
	}
}

static double now(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec + ts.tv_nsec / 1e9;
}

/* real time: every tick makes the frames of the time gone by, unless paused */
static void *record_thread(void *arg)
{
	IAudRecord *r = arg;
	double last = now(), due = 0;
	for (int stop = 0; !stop;) {
		struct timespec tick = { 0, 10000000 };
		nanosleep(&tick, NULL);
		pthread_mutex_lock(&r->lock);
		double t = now();
		for (Target *target = r->targets; target; target = target->next)
			if (target->listener >= 0)
				accept_clients(r, target);
		if (!r->paused) {
			due += (t - last) * r->config->samplesPerSec;
			make_samples(r, (size_t)due);
			due -= (size_t)due;
		}
		last = t;
		stop = r->stopping;
		pthread_mutex_unlock(&r->lock);
	}
	return NULL;
}

static HRESULT ChangeCodec(IAudRecord *r, const _CodecConfiguration *config)
{
	if (!config)
		return E_POINTER;
	if (r->recording)
		return AUDREC_E_RECORDING;
	r->config = config;
	return S_OK;
}

static HRESULT add_target(IAudRecord *r, Target *t, void **id)
{
	pthread_mutex_lock(&r->lock);
	HRESULT hr = t->path ? open_file(r, t) : S_OK;
	if (hr >= 0) {
		t->next = r->targets;
		r->targets = t;
		*id = t;
	}
	pthread_mutex_unlock(&r->lock);
	if (hr < 0)
		free_target(r, t);
	return hr;
}

static HRESULT AddFileTarget(IAudRecord *r, const WCHAR *path, void **id)
{
	if (!path || !id)
		return E_POINTER;
	if (!path[0])
		return E_INVALIDARG;
	Target *t = calloc(1, sizeof *t);
	if (!t || !(t->path = narrow(path))) {
		free(t);
		return E_OUTOFMEMORY;
	}
	t->listener = -1;
	return add_target(r, t, id);
}

static HRESULT AddNetworkBroadcastTarget(IAudRecord *r, uint32_t *port, uint32_t maxClients, int32_t archive,
	const WCHAR *archivePath, WCHAR **actualPath, void **id)
{
	if (!port || !id || (archive && !actualPath))
		return E_POINTER;
	if (*port > 65535)
		return E_INVALIDARG;
	Target *t = calloc(1, sizeof *t);
	if (!t)
		return E_OUTOFMEMORY;
	t->maxClients = maxClients;
	t->listener = socket(AF_INET, SOCK_STREAM, 0);
	int one = 1;
	struct sockaddr_in a = { .sin_family = AF_INET, .sin_port = htons(*port) };
	socklen_t size = sizeof a;
	a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
	if (t->listener < 0 || setsockopt(t->listener, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one) < 0 ||
		bind(t->listener, (struct sockaddr *)&a, sizeof a) < 0 || listen(t->listener, 16) < 0 ||
		getsockname(t->listener, (struct sockaddr *)&a, &size) < 0 ||
		fcntl(t->listener, F_SETFL, O_NONBLOCK) < 0) {
		HRESULT hr = from_errno(errno);
		free_target(r, t);
		return hr;
	}
	*port = ntohs(a.sin_port);
	if (archive) {
		char named[64];
		snprintf(named, sizeof named, "%s/AudRecord-%u.wav", P_tmpdir, (unsigned)*port);
		t->path = archivePath ? narrow(archivePath) : strdup(named);
		size_t n = t->path ? strlen(t->path) + 1 : 0;
		if (!t->path || !(*actualPath = malloc(n * sizeof(WCHAR)))) {
			free_target(r, t);
			return E_OUTOFMEMORY;
		}
		if (archivePath)
			memcpy(*actualPath, archivePath, n * sizeof(WCHAR));
		else
			widen(t->path, *actualPath, n);
	}
	HRESULT hr = add_target(r, t, id);
	if (hr < 0 && archive) {
		free(*actualPath);
		*actualPath = NULL;
	}
	return hr;
}

static HRESULT RemoveTarget(IAudRecord *r, void *id)
{
	pthread_mutex_lock(&r->lock);
	Target **p = &r->targets;
	while (*p && *p != id)
		p = &(*p)->next;
	Target *t = *p;
	if (t)
		*p = t->next;
	pthread_mutex_unlock(&r->lock);
	if (!t)
		return AUDREC_E_UNKNOWN_TARGET;
	free_target(r, t);
	return S_OK;
}

static HRESULT Record(IAudRecord *r, const void *endpoint)
{
	if (!endpoint)
		return E_POINTER;
	if ((const Mixer *)endpoint < mixers || (const Mixer *)endpoint >= mixers + MIXER_COUNT)
		return E_INVALIDARG;
	if (r->recording)
		return AUDREC_E_RECORDING;
	for (Target *t = r->targets; t; t = t->next) {
		HRESULT hr = t->path && !t->file ? open_file(r, t) : S_OK;
		if (hr < 0)
			return hr;
	}
	r->mixer = endpoint;
	r->frames = 0;
	r->paused = r->stopping = 0;
	if (pthread_create(&r->thread, NULL, record_thread, r) != 0)
		return E_OUTOFMEMORY;
	r->recording = 1;
	return S_OK;
}

static HRESULT TogglePause(IAudRecord *r, int32_t *state)
{
	if (!state)
		return E_POINTER;
	if (!r->recording)
		return AUDREC_E_NOT_RECORDING;
	pthread_mutex_lock(&r->lock);
	*state = r->paused = !r->paused;
	pthread_mutex_unlock(&r->lock);
	return S_OK;
}

static HRESULT Stop(IAudRecord *r)
{
	if (!r->recording)
		return AUDREC_E_NOT_RECORDING;
	pthread_mutex_lock(&r->lock);
	r->stopping = 1;
	pthread_mutex_unlock(&r->lock);
	pthread_join(r->thread, NULL);
	for (Target *t = r->targets; t; t = t->next)
		finish(r, t);
	r->recording = 0;
	return S_OK;
}

static const IAudRecordVtbl vtbl = {
	ChangeCodec, AddFileTarget, AddNetworkBroadcastTarget, RemoveTarget, Record, TogglePause, Stop
};

HRESULT CreateAudRecordInterface(const _CodecConfiguration *config, IAudRecord **out)
{
	if (!config || !out)
		return E_POINTER;
	IAudRecord *r = calloc(1, sizeof *r);
	if (!r)
		return E_OUTOFMEMORY;
	r->vtbl = &vtbl;
	r->config = config;
	pthread_mutex_init(&r->lock, NULL);
	*out = r;
	return S_OK;
}

/* ---- the Windows calls: the stand-in knows only itself as a module ---- */

void *LoadLibraryW(const WCHAR *name)
{
	static const char self[] = "audrecord.dll";
	size_t start = 0, n = 0;
	for (; name && name[n]; n++)
		if (name[n] == '/' || name[n] == '\\')
			start = n + 1;
	if (!name || n - start != sizeof self - 1)
		return NULL;
	for (size_t i = 0; i < sizeof self - 1; i++) {
		WCHAR c = name[start + i];
		if ((c >= 'A' && c <= 'Z' ? c + 32 : c) != self[i])
			return NULL;
	}
	return (void *)strings;
}

int LoadStringW(void *module, unsigned id, WCHAR *buffer, int max)
{
	if (module != (void *)strings || !buffer || max <= 0)
		return 0;
	for (size_t i = 0; i < sizeof strings / sizeof *strings; i++)
		if (strings[i].id == id)
			return widen(strings[i].text, buffer, max);
	return 0;
}

int FreeLibrary(void *module)
{
	return module == (void *)strings;
}

/* only the form that the wrapper uses: FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM */
uint32_t FormatMessageW(uint32_t flags, const void *source, uint32_t id, uint32_t language, WCHAR *buffer,
	uint32_t size, void *arguments)
{
	if ((flags & 0x1100) != 0x1100 || !buffer)
		return 0;
	for (size_t i = 0; i < sizeof messages / sizeof *messages; i++) {
		if (messages[i].hr == (HRESULT)id) {
			size_t n = strlen(messages[i].text) + 1;
			WCHAR *text = malloc(n * sizeof(WCHAR));
			if (!text)
				return 0;
			*(WCHAR **)buffer = text;
			return widen(messages[i].text, text, n);
		}
	}
	return 0;
}

void *LocalFree(void *memory)
{
	free(memory);
	return NULL;
}

void CoTaskMemFree(void *memory)
{
	free(memory);
}
