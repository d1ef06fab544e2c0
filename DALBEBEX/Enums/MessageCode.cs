/*
 * Codes take implicit consecutive values from NONE = 0, so a name's number is not always its
 * value. For example, CCEC_ERROR_CODE_1 is 2, CCEC_MESSAGE_CODE_1 is 14 and CCEC_ALARM_CODE_1 is
 * 21. Inserting a member shifts every later value.
 */
namespace DALBEBEX.Enums
{
    public enum MessageCode
    {
        NONE,
        CCEC_EXCEPTION,
        CCEC_ERROR_CODE_1,
        CCEC_ERROR_CODE_3,
        CCEC_ERROR_CODE_4,
        CCEC_ERROR_CODE_5,
        CCEC_ERROR_CODE_6,
        CCEC_ERROR_CODE_7,
        CCEC_ERROR_CODE_8,
        CCEC_ERROR_CODE_9,
        CCEC_ERROR_CODE_10,
        CCEC_ERROR_CODE_11,
        CEC_ERROR_CODE_12,
        CCEC_ERROR_CODE_13,
        CCEC_MESSAGE_CODE_1,
        CCEC_MESSAGE_CODE_4,
        CCEC_MESSAGE_CODE_5,
        CCEC_MESSAGE_CODE_6,
        CCEC_MESSAGE_CODE_7,
        CCEC_MESSAGE_CODE_8,
        CCEC_MESSAGE_CODE_9,
        CCEC_ALARM_CODE_1
    }
}
