using UnityEngine;

namespace GameStruct
{
    /// <summary>
    /// One reward shown to the player: its type (0 diamond, 1 map item, 2 runes, 3 skill potion,
    /// 4 soldier soul, 5 hero soul), its name, its icon object and the amount. Equal cards count as one
    /// kind of reward.
    /// </summary>
    public struct CardRerward
    {
        public int type;
        public string name;
        public GameObject gameObject;
        public int num;

        public CardRerward(int type, string name, GameObject gameObject, int num)
        {
            this.type = type;
            this.name = name;
            this.gameObject = gameObject;
            this.num = num;
        }
    }

    /// <summary>
    /// A mission line on the map: its value and description.
    /// </summary>
    public struct MissionMap
    {
        public string value;
        public string desc;
    }
}
