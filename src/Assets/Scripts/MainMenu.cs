/*
 * Drives the main menu panels and starts networking through the scene's NetworkManager. Players
 * can host or join by the manager's configured address. Alternatively, a host advertises itself on
 * the local network and a client searching with discovery joins the first reply it receives.
 */
using UnityEngine;
using Mirror;
using Mirror.Discovery;

public class MainMenu : MonoBehaviour
{
    NetworkManager manager;
    NetworkDiscovery discovery;
    [SerializeField] private GameObject MainCanvas;
    [SerializeField] private GameObject LANCanvas;
    [SerializeField] private GameObject OnlineCanvas;
    void Awake()
    {
        // Looks the manager up by its object name, so a NetworkManager object with a
        // NetworkDiscovery component must exist under exactly that name when the menu wakes.
        manager = GameObject.Find("NetworkManager").GetComponent<NetworkManager>();
        discovery = manager.GetComponent<NetworkDiscovery>();
        // Every discovery response starts a client at that server's address, so searching joins
        // whichever host answers first.
        discovery.OnServerFound.AddListener(_Server => manager.StartClient(_Server.uri));
    }
    public void OpenLAN()
    {
        LANCanvas.SetActive(true);
        MainCanvas.SetActive(false);
    }
    public void CloseLAN()
    {
        LANCanvas.SetActive(false);
        MainCanvas.SetActive(true);
    }
    public void StartClient()
    {
        manager.StartClient();
    }
    public void StartHost()
    {
        manager.StartHost();
    }
    public void OpenNetwork()
    {
        OnlineCanvas.SetActive(true);
        MainCanvas.SetActive(false);
    }
    public void CloseNetwork()
    {
        OnlineCanvas.SetActive(false);
        MainCanvas.SetActive(true);
    }
    public void FindHostOnline()
    {
        discovery.StartDiscovery();
    }
    /// <summary>
    /// The server is started before it is advertised, so a client that finds it can connect at
    /// once.
    /// </summary>
    public void StartHostOnline()
    {
        manager.StartHost();
        discovery.AdvertiseServer();
    }
}
