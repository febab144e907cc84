/*
 * Stand-in for the product's native Mtdt_dll.dll, which cannot be had here.
 * Only the functions the programs call are written.
 * make_message: writes the two strings it is given to the console.
 */
#include <stdio.h>

int make_message(const char *msg1, const char *msg2, int type)
{
    (void)type;
    printf("%s", msg1 ? msg1 : "");
    if (msg2 && msg2[0])
        printf(" %s", msg2);
    printf("\n");
    fflush(stdout);
    return 0;
}
