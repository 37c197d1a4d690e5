/*
 * Assigns a new random user number to CognitoSyncManagerSample.instance.userid, then calls
 * saveuserid; Awake exposes the component as a static instance.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Security.Cryptography;
using UnityEngine;

public class databasecontrol : MonoBehaviour {
    public static databasecontrol instance;
    private void Awake()
    {
        instance = this;
    }
    public void goregister(string token)
    {
        CognitoSyncManagerSample.instance.userid = "" + NextUserNumber(999999999);
        CognitoSyncManagerSample.instance.saveuserid();
    }

    private static int NextUserNumber(int maxExclusive)
    {
        byte[] buffer = new byte[4];
        uint range = (uint)maxExclusive;
        // Rejection bound: for range 999999999 it is 3999999996, so each result 0 to 999999998
        // comes from exactly four accepted values.
        uint limit = uint.MaxValue - (uint.MaxValue % range);
        uint value;
        using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
        {
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
        }
        return (int)(value % range);
    }
}
