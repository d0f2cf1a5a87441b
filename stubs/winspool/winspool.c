/* Stand-in for Windows' winspool.drv on Linux: SetDefaultPrinter, done through CUPS. */
#include <cups/cups.h>

int SetDefaultPrinter(const char *name)
{
    cups_dest_t *dests;
    int count = cupsGetDests(&dests);
    cups_dest_t *dest = cupsGetDest(name, NULL, count, dests);
    int i;
    if (dest)
    {
        for (i = 0; i < count; i++)
        {
            dests[i].is_default = &dests[i] == dest;
        }
        cupsSetDests(count, dests);
    }
    cupsFreeDests(count, dests);
    return dest != NULL;
}
