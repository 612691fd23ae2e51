/* Stand-in for mifare_library.dll, the card reader's driver: a device that can't be had here.
 * Built as libmifare_library.so and found by Mono through LD_LIBRARY_PATH.
 * GetCardId returns a newly allocated 8-byte buffer holding the card ID given as 16 hex
 * digits in the environment variable MIFARE_CARD_ID, all zeros (no card) when it is unset;
 * CardIdFree frees it. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

unsigned char *GetCardId(void)
{
    unsigned char *id = calloc(8, 1);
    const char *hex = getenv("MIFARE_CARD_ID");
    size_t len = hex ? strlen(hex) : 0;
    unsigned int b;
    for (size_t i = 0; i < 8 && 2 * i < len && sscanf(hex + 2 * i, "%2x", &b) == 1; i++)
        id[i] = (unsigned char)b;
    return id;
}

void CardIdFree(unsigned char *id)
{
    free(id);
}
