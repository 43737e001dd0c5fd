/* Stand-in for the f_in_box native library: the one global option call that Program.Main makes. */
static int options[16];

int FPC_SetGlobalOption(int dwOption, int dwValue)
{
    if (dwOption < 0 || dwOption >= 16)
        return 0;
    options[dwOption] = dwValue;
    return 1;
}
