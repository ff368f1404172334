// Stand-in for the app store: a purchase is kept by its product id and always answered unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Store
{
    public static readonly List<string> requests = new List<string>();

    public static void Buy(string productId, Action<string, bool> answer)
    {
        requests.Add(productId);
        Host.Print("Store purchase " + productId + ": not paid");
        answer(productId, false);
    }
}
