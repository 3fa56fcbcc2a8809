// Stand-in for Photon PUN's PhotonPlayer: the local client or another player of the stand-in server's room.
public class PhotonPlayer
{
    public readonly bool isLocal;

    public PhotonPlayer(bool isLocal, int actorID, string name)
    {
        this.isLocal = isLocal;
        ID = actorID;
        NickName = name;
    }

    public int ID { get; internal set; }
    public string NickName { get; set; }
    public string name { get { return NickName; } set { NickName = value; } }
    public bool isMasterClient { get { return PhotonNetwork.masterClient == this; } }

    public static PhotonPlayer Find(int ID)
    {
        foreach (PhotonPlayer p in PhotonNetwork.playerList)
            if (p.ID == ID) return p;
        return null;
    }

    // The player with the next higher ID in the room, wrapping around to the lowest.
    public PhotonPlayer GetNext()
    {
        PhotonPlayer next = null;
        PhotonPlayer lowest = this;
        foreach (PhotonPlayer p in PhotonNetwork.playerList)
        {
            if (p.ID < lowest.ID) lowest = p;
            else if (p.ID > ID && (next == null || p.ID < next.ID)) next = p;
        }
        return next ?? lowest;
    }
}
