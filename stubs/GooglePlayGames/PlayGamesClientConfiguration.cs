// Stand-in for Google Play Games (GooglePlayGames.BasicApi.PlayGamesClientConfiguration): an empty configuration.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
