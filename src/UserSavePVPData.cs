/// <summary>
/// Serializable holder of saved hero, soldier, skill, item-bag and seed arrays.
/// </summary>
[System.Serializable]
public class UserSavePVPData
{
    public HeroPrefs[] HeroPrefs; 
    public SoldierPrefs[] SoldierPrefs; 
	public SkillPrefs[] SkillPrefs;
	public ItemBagPrefs[] ItemBagPrefs;
	public SeedPrefs[] SeedPrefs;
}
