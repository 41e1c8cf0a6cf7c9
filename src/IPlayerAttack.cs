/// <summary>
/// The attacks and skills of the old hero controller.
/// </summary>
public interface IPlayerAttack
{
    void Attack1();
    void Attack2();
    void Skill1();
    void Skill2();
    void Skill3();
    void Skill4();
}
