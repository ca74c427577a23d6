// Stand-in for Mirror networking: the host and a joining client share one process, so Commands and Rpcs are plain calls.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

namespace Mirror
{
    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }
    public class CommandAttribute : Attribute { }
    public class ClientRpcAttribute : Attribute { }
    public class TargetRpcAttribute : Attribute { }
    public class ServerAttribute : Attribute { }

    public class NetworkConnection
    {
        public NetworkIdentity identity;
    }

    public class NetworkIdentity : MonoBehaviour
    {
        public NetworkConnection connectionToClient;
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public NetworkConnection connectionToClient => GetComponent<NetworkIdentity>().connectionToClient;
        public bool hasAuthority => connectionToClient == NetworkClient.connection;

        public virtual void OnStartServer() { }
        public virtual void OnStartClient() { }
    }

    public static class NetworkClient
    {
        public static NetworkConnection connection;
    }

    public static class NetworkServer
    {
        public static void Spawn(GameObject _Object, NetworkConnection _Owner)
        {
            _Object.GetComponent<NetworkIdentity>().connectionToClient = _Owner;
            foreach (var behaviour in _Object.components.OfType<NetworkBehaviour>())
            {
                behaviour.OnStartServer();
                foreach (var field in behaviour.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    var hook = field.GetCustomAttribute<SyncVarAttribute>()?.hook;
                    if (hook != null)
                    {
                        behaviour.GetType().GetMethod(hook, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(behaviour, new[] { null, field.GetValue(behaviour) });
                    }
                }
                behaviour.OnStartClient();
            }
            // Start runs at once inside Spawn, whereas Unity calls it later, before the object's
            // first Update.
            _Object.SendMessage("Start");
        }
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;

        public void StartHost()
        {
            NetworkClient.connection = new NetworkConnection();
            AddPlayer(NetworkClient.connection);
        }

        public void StartClient()
        {
            if (NetworkClient.connection == null)
            {
                Debug.Log("No host found");
                return;
            }
            AddPlayer(new NetworkConnection());
        }

        public void StartClient(Uri _Uri)
        {
            // The address is ignored in this stub; Mirror would connect to it.
            StartClient();
        }

        void AddPlayer(NetworkConnection _Connection)
        {
            var player = Instantiate(playerPrefab, Vector2.zero, Quaternion.identity);
            _Connection.identity = player.GetComponent<NetworkIdentity>();
            NetworkServer.Spawn(player, _Connection);
        }
    }
}

namespace Mirror.Discovery
{
    public struct ServerResponse
    {
        public Uri uri;
    }

    public class NetworkDiscovery : MonoBehaviour
    {
        internal static Uri Advertised;
        public UnityEvent<ServerResponse> OnServerFound = new UnityEvent<ServerResponse>();

        public void AdvertiseServer()
        {
            // A fixed address is stored in a static field instead of being broadcast on the LAN,
            // and StartDiscovery reports it at once.
            Advertised = new Uri("kcp://localhost");
        }

        public void StartDiscovery()
        {
            if (Advertised != null)
            {
                OnServerFound.Invoke(new ServerResponse { uri = Advertised });
            }
        }
    }
}
