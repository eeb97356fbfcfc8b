// Stand-in for Photon PUN (offline mode): the receivers of an RPC.
public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer }
