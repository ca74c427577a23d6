using UnityEngine;
using Mirror;

public class MainMenu : MonoBehaviour
{
    NetworkManager manager;
    [SerializeField] private GameObject MainCanvas;
    [SerializeField] private GameObject LANCanvas;
    [SerializeField] private GameObject OnlineCanvas;
    void Awake()
    {
        manager = GameObject.Find("NetworkManager").GetComponent<NetworkManager>();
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

    }
    public void StartHostOnline()
    {
        
    }
}
