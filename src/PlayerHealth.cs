public class PlayerHealth : HealthBase
{
}
