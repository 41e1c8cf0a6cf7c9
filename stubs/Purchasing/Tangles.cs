// Stand-in for the generated Unity IAP key containers (GooglePlayTangle, AppleTangle): the hidden key data is not reproduced.
namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
