/* Stand-in for kernel32.dll's CloseHandle: the tokens of the advapi32 stand-in are plain uids,
   so there is nothing to close. */
int CloseHandle(void *handle)
{
    (void)handle;
    return 1;
}
