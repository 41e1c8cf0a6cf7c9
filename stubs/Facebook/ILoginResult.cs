// Stand-in for the Facebook SDK (Facebook.Unity.ILoginResult): the outcome handed to the login callback.
namespace Facebook.Unity
{
    public interface ILoginResult
    {
        AccessToken AccessToken { get; }

        bool Cancelled { get; }
    }

    internal sealed class LoginResult : ILoginResult
    {
        internal LoginResult(AccessToken token)
        {
            AccessToken = token;
        }

        public AccessToken AccessToken { get; private set; }

        public bool Cancelled
        {
            get { return AccessToken == null; }
        }
    }
}
