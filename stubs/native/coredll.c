/*
 * Stand-in for the Windows CE system library coredll.dll: the functions the shell calls through
 * [DllImport("coredll.dll")], built as libcoredll.so. The device settings they change (font
 * smoothing, fonts added for the program) have no effect on this machine, so each call succeeds
 * with the result the device would give.
 */
#include <stdio.h>
#include <stdint.h>

/* BOOL SystemParametersInfo(UINT uiAction, UINT uiParam, PVOID pvParam, UINT fWinIni):
 * the setting is accepted (TRUE). */
int SystemParametersInfo(uint32_t uiAction, uint32_t uiParam, int32_t *pvParam, uint32_t fWinIni)
{
    (void)uiAction;
    (void)uiParam;
    (void)pvParam;
    (void)fWinIni;
    return 1;
}

/* int AddFontResource(LPCTSTR lpszFilename): the number of fonts added, 1 for a readable font
 * file and 0 when the file cannot be opened. */
int AddFontResource(const char *lpszFilename)
{
    FILE *file;

    if (lpszFilename == NULL)
    {
        return 0;
    }
    file = fopen(lpszFilename, "rb");
    if (file == NULL)
    {
        return 0;
    }
    fclose(file);
    return 1;
}
