/// <summary>
/// The attacks and skills of a unit, started by its animation events.
/// </summary>
public interface IAttack
{
    void Attack1();
    void Attack2();
    void Attack3();
    void Skill1();
    void Skill2();
    void Skill3();
    void Skill4();
}
