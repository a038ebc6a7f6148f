// Stand-in for the status type of FTDI's D2XX library, written from this code's callers:
// the D2XX delegates return it, and 0 (FT_OK) is success.
namespace FTD2XX_NET
{
    public partial class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK = 0
        }
    }
}
