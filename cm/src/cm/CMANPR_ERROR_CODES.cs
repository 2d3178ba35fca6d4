/*
 * Error codes for the cm module; all lie near 0x20003000 except GX_EINVALIDENGINE at 0x20002060.
 */
using Microsoft.VisualC;

namespace cm {
    public enum CMANPR_ERROR_CODES: int {
        CME_BUFFERFULL = 0x20003008,
        CME_ENGINE = 0x20003007,
        CME_HWKEY_IO = 0x20003006,
        CME_HWKEY_LOCK = 0x20003005,
        CME_HWKEY_OPEN = 0x20003004,
        CME_UNKNOWN_PROPERTY = 0x20003003,
        CME_NO_IMAGE = 0x20003002,
        CME_DATAFILE_CORRUPTED = 0x20003001,
        CME_DATAFILE_NOT_FOUND = 0x20003000,
        GX_EINVALIDENGINE = 0x20002060
    }
}
