/*
 * Stand-in for a CA key's SKF library (GM/T 0016), only the functions CryptoHelper calls.
 * The key is a folder named by the environment variable SKF_KEY_DIR, holding
 *   cert.der  the key's certificate (DER),
 *   pin       the user PIN,
 *   retries   how many wrong PINs the key still accepts.
 * No such folder, no device. A wrong PIN lowers the count; at 0 the key refuses every PIN.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

typedef unsigned int ULONG;
typedef int BOOL;
typedef void *HANDLE;

#define SAR_OK 0x00000000
#define SAR_FAIL 0x0A000001
#define SAR_INVALIDPARAMERR 0x0A000006
#define SAR_BUFFER_TOO_SMALL 0x0A000020
#define SAR_DEVICE_REMOVED 0x0A000023
#define SAR_PIN_INCORRECT 0x0A000024
#define SAR_PIN_LOCKED 0x0A000025

static const char DEVICE[] = "SKF-KEY";
static const char APPLICATION[] = "GSAPP";
static const char CONTAINER[] = "GSCONTAINER";

/* Every handle is the key folder it was opened on. */
typedef struct { char dir[4096]; } Key;

static const char *key_dir(void)
{
    struct stat st;
    const char *dir = getenv("SKF_KEY_DIR");
    return dir != NULL && stat(dir, &st) == 0 && S_ISDIR(st.st_mode) ? dir : NULL;
}

static FILE *key_file(const Key *key, const char *name, const char *mode)
{
    char path[4200];
    snprintf(path, sizeof path, "%s/%s", key->dir, name);
    return fopen(path, mode);
}

/* A name list: each name ends with \0, the list with one more \0. */
static ULONG name_list(const char *name, char *list, ULONG *size)
{
    ULONG need = name == NULL ? 2 : (ULONG)strlen(name) + 2;
    if (size == NULL)
        return SAR_INVALIDPARAMERR;
    if (list != NULL && *size < need) {
        *size = need;
        return SAR_BUFFER_TOO_SMALL;
    }
    *size = need;
    if (list != NULL) {
        memset(list, 0, need);
        if (name != NULL)
            strcpy(list, name);
    }
    return SAR_OK;
}

static ULONG open_named(HANDLE parent, const char *wanted, const char *name, HANDLE *handle)
{
    Key *key;
    if (parent == NULL || name == NULL || handle == NULL || strcmp(name, wanted) != 0)
        return SAR_INVALIDPARAMERR;
    key = malloc(sizeof *key);
    *key = *(Key *)parent;
    *handle = key;
    return SAR_OK;
}

ULONG SKF_EnumDev(BOOL present, char *list, ULONG *size)
{
    return name_list(key_dir() != NULL ? DEVICE : NULL, list, size);
}

ULONG SKF_ConnectDev(const char *name, HANDLE *dev)
{
    Key key;
    const char *dir = key_dir();
    if (dir == NULL)
        return SAR_DEVICE_REMOVED;
    snprintf(key.dir, sizeof key.dir, "%s", dir);
    return open_named(&key, DEVICE, name, dev);
}

ULONG SKF_DisConnectDev(HANDLE dev)
{
    free(dev);
    return SAR_OK;
}

ULONG SKF_EnumApplication(HANDLE dev, char *list, ULONG *size)
{
    return name_list(APPLICATION, list, size);
}

ULONG SKF_OpenApplication(HANDLE dev, const char *name, HANDLE *app)
{
    return open_named(dev, APPLICATION, name, app);
}

ULONG SKF_CloseApplication(HANDLE app)
{
    free(app);
    return SAR_OK;
}

ULONG SKF_EnumContainer(HANDLE app, char *list, ULONG *size)
{
    return name_list(CONTAINER, list, size);
}

ULONG SKF_OpenContainer(HANDLE app, const char *name, HANDLE *container)
{
    return open_named(app, CONTAINER, name, container);
}

ULONG SKF_CloseContainer(HANDLE container)
{
    free(container);
    return SAR_OK;
}

ULONG SKF_ExportCertificate(HANDLE container, BOOL sign, unsigned char *cert, ULONG *length)
{
    long size;
    FILE *f = key_file(container, "cert.der", "rb");
    if (f == NULL)
        return SAR_FAIL;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    rewind(f);
    if (cert != NULL && *length < (ULONG)size) {
        fclose(f);
        *length = (ULONG)size;
        return SAR_BUFFER_TOO_SMALL;
    }
    *length = (ULONG)size;
    if (cert != NULL && fread(cert, 1, (size_t)size, f) != (size_t)size) {
        fclose(f);
        return SAR_FAIL;
    }
    fclose(f);
    return SAR_OK;
}

ULONG SKF_VerifyPIN(HANDLE app, ULONG type, const char *pin, ULONG *retry)
{
    char right[256] = "";
    int left = 0;
    FILE *f = key_file(app, "retries", "r");
    if (f == NULL || fscanf(f, "%d", &left) != 1)
        left = 0;
    if (f != NULL)
        fclose(f);
    *retry = left > 0 ? (ULONG)left : 0;
    if (left <= 0)
        return SAR_PIN_LOCKED;
    f = key_file(app, "pin", "r");
    if (f == NULL)
        return SAR_FAIL;
    if (fgets(right, sizeof right, f) == NULL)
        right[0] = '\0';
    fclose(f);
    right[strcspn(right, "\r\n")] = '\0';
    if (pin != NULL && strcmp(pin, right) == 0)
        return SAR_OK;
    *retry = (ULONG)--left;
    f = key_file(app, "retries", "w");
    if (f != NULL) {
        fprintf(f, "%d\n", left);
        fclose(f);
    }
    return SAR_PIN_INCORRECT;
}
