// Stand-in for Prime31's in-app billing plug-ins (GoogleIAB, and the GoogleIABManager and
// StoreKitManager components): calls are only logged (PluginLog). Billing always answers unpaid:
// a purchase is logged and nothing is ever bought.
using UnityEngine;

public static class GoogleIAB
{
    public static void init(string publicKey) { PluginLog.Add("GoogleIAB", "init"); }

    public static void purchaseProduct(string sku) { PluginLog.Add("GoogleIAB", "purchaseProduct " + sku + " (not paid)"); }
}

namespace Prime31
{
    public class GoogleIABManager : MonoBehaviour { }

    public class StoreKitManager : MonoBehaviour { }
}
