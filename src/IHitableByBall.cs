/// <summary>
/// Something in room 73's grid that a ball can hit.
/// </summary>
public interface IHitableByBall
{
}
