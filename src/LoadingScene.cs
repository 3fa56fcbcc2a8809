/// <summary>
/// The scenes that Loading opens; each member's name is the scene's name.
/// </summary>
public enum LoadingScene
{
    Lobby,
    f_SandMountains,
    s_SandCastle,
    f_GreenMap,
    f_SnowMountains,
    f_SnowMap,
    f_BattleGround,
    f_DesertAirport,
    f_ShoolClassRoom,
    dm_inferno
}
