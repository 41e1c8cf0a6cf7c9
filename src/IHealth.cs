/// <summary>
/// Anything that takes damage or healing: units, camps and towers.
/// </summary>
public interface IHealth
{
    void AdditionHealth(int hp);
    void ApplyDamage(float damage);
    void ApplyDamage(int id, float damage);
    void ApplyDamageToNeighbourOject(float damage, float radius);
    void ApplyDamageToNeighbourOject(int id, float damage, float radius);
}
