/// <summary>
/// One Explode call; CarFunctions answers it by destroying its vehicle.
/// </summary>
public interface IExplodable
{
    void Explode();
}
