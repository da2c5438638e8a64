/* Stand-in for Windows' winmm.dll, whose PlaySound needs a sound device that this machine lacks.
   PlaySound reads the WAV file's RIFF header for the sound's length and, unless SND_ASYNC is set,
   blocks that long; it says on stderr which file it played. Built as libwinmm.dll.so beside the
   executable, where .NET finds it for DllImport("winmm.dll"). */
#include <stdio.h>
#include <string.h>
#include <stdint.h>
#include <time.h>

#define SND_ASYNC 0x0001

static uint32_t le32(const unsigned char *b) { return b[0] | b[1] << 8 | b[2] << 16 | (uint32_t)b[3] << 24; }

int PlaySound(const char *path, void *hmod, unsigned int flags)
{
    unsigned char head[12], chunk[8], fmt[16];
    uint32_t byteRate = 0, dataSize = 0, found = 0;
    FILE *f = path ? fopen(path, "rb") : NULL;
    (void)hmod;
    if (!f) { fprintf(stderr, "winmm stand-in: cannot open %s\n", path ? path : "(null)"); return 0; }
    if (fread(head, 1, 12, f) == 12 && !memcmp(head, "RIFF", 4) && !memcmp(head + 8, "WAVE", 4))
        while (found != 3 && fread(chunk, 1, 8, f) == 8) {
            uint32_t size = le32(chunk + 4);
            if (!memcmp(chunk, "fmt ", 4) && size >= 16 && fread(fmt, 1, 16, f) == 16) {
                byteRate = le32(fmt + 8);
                found |= 1;
                size -= 16;
            } else if (!memcmp(chunk, "data", 4)) {
                dataSize = size;
                found |= 2;
            }
            fseek(f, size + (size & 1), SEEK_CUR);
        }
    fclose(f);
    if (found != 3 || byteRate == 0) { fprintf(stderr, "winmm stand-in: %s is not a WAV file\n", path); return 0; }
    uint64_t ms = (uint64_t)dataSize * 1000 / byteRate;
    if (!(flags & SND_ASYNC)) {
        struct timespec t = { (time_t)(ms / 1000), (long)(ms % 1000) * 1000000L };
        nanosleep(&t, NULL);
    }
    fprintf(stderr, "winmm stand-in: played %s (%llu ms)\n", path, (unsigned long long)ms);
    return 1;
}
