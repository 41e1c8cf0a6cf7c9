internal class MissionType2 : BaseMissionType
{
    public MissionType2(int seconds)
    {
        type = 2;
    }
}
