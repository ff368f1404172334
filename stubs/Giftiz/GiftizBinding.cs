// Stand-in for the rewards service's binding: a completed mission is counted and printed, nothing is sent.
using UnityEngine;

public static class GiftizBinding
{
    public static int missions;

    public static void missionComplete()
    {
        missions++;
        Host.Print("Giftiz mission complete");
    }
}
