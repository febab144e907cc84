/*
 * Stand-in for the product's native License_dll.dll, which cannot be had here.
 * Only the functions the programs call are written. It answers as an unregistered demo copy
 * (no team computer, no full licence), and as the network licence server it always refuses.
 * get_license_info:    reports the stand-in's version, product, licence type and release date.
 * set_product_type:    records which product is running (only the SM Compiler is known).
 * set_cmd_line_option: takes the network retry time; refuses network checkout and checkin.
 * Every function returns 0 for pass and 1 for fail.
 */
#include <stdio.h>
#include <stdlib.h>

#define PASS 0
#define FAIL 1

/* the stand-in's own version, shown as V1.00a */
#define VERSION_HI   1
#define VERSION_LO   0
#define VERSION_CHAR 'a'

/* the caller's response buffer holds 2 * 1024 characters and the NUL */
#define RESPONSE_SIZE (1024 * 2 + 1)

/* option types, as the callers number them */
#define OPT_NETWORK_RETRY    9
#define OPT_NETWORK_CHECKOUT 10
#define OPT_NETWORK_CHECKIN  11

static const char *product_names[] = { "SM Compiler" };
static int product_type = 0;
static int network_retry_sec = 0;

int get_license_info(int *is_team_computer, int *is_full_license, int *invoice_num, int *year,
                     unsigned *version_hi, unsigned *version_lo, unsigned *version_char,
                     char *product, char *user, char *license_type, char *release_date,
                     char *default_demo, char *install_sub_dir, int buf_size)
{
    /* no licence file: an unregistered demo copy */
    *is_team_computer = 0;
    *is_full_license = 0;
    *invoice_num = -1;
    *year = -1;
    *version_hi = VERSION_HI;
    *version_lo = VERSION_LO;
    *version_char = VERSION_CHAR;
    snprintf(product, buf_size, "%s (licence stand-in)", product_names[product_type]);
    snprintf(user, buf_size, "unregistered copy");
    snprintf(license_type, buf_size, "demo");
    snprintf(release_date, buf_size, "%s", __DATE__);
    snprintf(default_demo, buf_size, "%s", "");
    snprintf(install_sub_dir, buf_size, "%s", "");
    return PASS;
}

int set_product_type(int type)
{
    if (type < 0 || type >= (int)(sizeof(product_names) / sizeof(product_names[0])))
        return FAIL;
    product_type = type;
    return PASS;
}

int set_cmd_line_option(int option_type, const char *option, char *response)
{
    int y, mo, d, h, mi;

    switch (option_type)
    {
    case OPT_NETWORK_RETRY:
        network_retry_sec = atoi(option);
        if (network_retry_sec <= 0)
        {
            snprintf(response, RESPONSE_SIZE, "invalid retry time '%s'", option);
            return FAIL;
        }
        snprintf(response, RESPONSE_SIZE, "network server retry time set to %d s", network_retry_sec);
        return PASS;

    case OPT_NETWORK_CHECKOUT:
        if (sscanf(option, "%d:%d:%d:%d:%d", &y, &mo, &d, &h, &mi) != 5)
        {
            snprintf(response, RESPONSE_SIZE, "invalid checkout time '%s', expected YYYY:MM:DD:HH:MM", option);
            return FAIL;
        }
        snprintf(response, RESPONSE_SIZE,
                 "network licence server refused checkout until %04d-%02d-%02d %02d:%02d: "
                 "no network licence for this unregistered demo copy", y, mo, d, h, mi);
        return FAIL;

    case OPT_NETWORK_CHECKIN:
        snprintf(response, RESPONSE_SIZE,
                 "network licence server refused checkin: no network licence is checked out");
        return FAIL;

    default:
        snprintf(response, RESPONSE_SIZE, "command line option type %d not supported", option_type);
        return FAIL;
    }
}
