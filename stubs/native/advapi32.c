/* Stand-in for the advapi32.dll functions that the tool calls (LogonUser, LookupAccountName and
   the LSA account rights), answered from this machine's local accounts. */
#include <crypt.h>
#include <errno.h>
#include <pwd.h>
#include <shadow.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define STATUS_OBJECT_NAME_NOT_FOUND 0xC0000034u
#define STATUS_UNSUCCESSFUL 0xC0000001u

typedef struct { uint16_t Length, MaximumLength; const uint16_t *Buffer; } LSA_UNICODE_STRING;

/* Logs on when the password fits the local account's hash; the token is the account's uid. */
int LogonUser(const char *user, const char *domain, const char *password, int logonType, int provider, intptr_t *token)
{
    struct passwd *pw = user ? getpwnam(user) : NULL;
    struct spwd *sp = user ? getspnam(user) : NULL;
    const char *hash = sp ? sp->sp_pwdp : pw ? pw->pw_passwd : NULL;
    const char *given = hash && *hash && password ? crypt(password, hash) : NULL;
    if (!pw || !given || strcmp(given, hash) != 0)
        return 0;
    *token = (intptr_t)pw->pw_uid;
    return 1;
}

/* The first n UTF-16 units of s (n < 0: up to its 0), as ASCII. */
static void narrow(const uint16_t *s, int n, char *out, size_t size)
{
    size_t o = 0;
    for (int i = 0; (n < 0 ? s[i] != 0 : i < n) && o + 1 < size; i++)
        out[o++] = s[i] < 0x80 ? (char)s[i] : '?';
    out[o] = 0;
}

/* The SID of a local account is S-1-22-1-<uid> (16 bytes). */
static const uint8_t sid_head[12] = { 1, 2, 0, 0, 0, 0, 0, 22, 1, 0, 0, 0 };

int LookupAccountNameW(const uint16_t *system, const uint16_t *account, uint8_t *sid, int *sidSize, uint16_t *domain, int *domainSize, int *use)
{
    char name[256];
    narrow(account, -1, name, sizeof name);
    char *user = strrchr(name, '\\') ? strrchr(name, '\\') + 1 : name;
    struct passwd *pw = getpwnam(user);
    if (!pw) {
        errno = 1332; /* ERROR_NONE_MAPPED */
        return 0;
    }
    uint32_t uid = (uint32_t)pw->pw_uid;
    memcpy(sid, sid_head, sizeof sid_head);
    memcpy(sid + 12, &uid, 4);
    *sidSize = 16;
    domain[0] = 0;
    *domainSize = 0;
    *use = 1; /* SidTypeUser */
    return 1;
}

uint32_t LsaOpenPolicy(void *system, void *attributes, int access, void **handle)
{
    *handle = (void *)1;
    return 0;
}

/* Grants each right by a line "account right" in $VMS_INSTALLATION_DIRECTORY/conf/AccountRights.txt,
   written once: a right that the account holds already is not added again. */
uint32_t LsaAddAccountRights(void *handle, const uint8_t *sid, const LSA_UNICODE_STRING *rights, int count)
{
    uint32_t uid;
    memcpy(&uid, sid + 12, 4);
    struct passwd *pw = memcmp(sid, sid_head, sizeof sid_head) == 0 ? getpwuid((uid_t)uid) : NULL;
    if (!pw)
        return STATUS_OBJECT_NAME_NOT_FOUND;
    const char *dir = getenv("VMS_INSTALLATION_DIRECTORY");
    char path[4096], right[256], line[512], held[512];
    snprintf(path, sizeof path, "%s/conf/AccountRights.txt", dir ? dir : ".");
    FILE *f = fopen(path, "a+");
    if (!f)
        return STATUS_UNSUCCESSFUL;
    for (int i = 0; i < count; i++) {
        narrow(rights[i].Buffer, rights[i].Length / 2, right, sizeof right);
        snprintf(line, sizeof line, "%s %s\n", pw->pw_name, right);
        int found = 0;
        rewind(f);
        while (!found && fgets(held, sizeof held, f))
            found = strcmp(held, line) == 0;
        if (!found)
            fputs(line, f);
    }
    return fclose(f) == 0 ? 0 : STATUS_UNSUCCESSFUL;
}

uint32_t LsaClose(void *handle)
{
    return 0;
}

int LsaNtStatusToWinError(uint32_t status)
{
    return status == 0 ? 0 : status == STATUS_OBJECT_NAME_NOT_FOUND ? 2 : 317;
}
