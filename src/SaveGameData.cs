/*
 * Static wrappers around SaveGameFree that store settings, tutorial steps and the player's User
 * record under fixed string keys. Each getter reads back what its matching setter wrote under the
 * same key.
 */
using UnityEngine;
using BayatGames.SaveGameFree;

public class SaveGameData : MonoBehaviour
{
	public static void SetAudioData(bool flag)
    {
        BayatGames.SaveGameFree.SaveGame.Save<bool>("audioFlag", flag);
    }

    public static bool GetNewHandData(int count)
    {
        // The key is built from count, so step 9 uses "newHandFlag_9"; the setter below must build
        // it the same way.
        return BayatGames.SaveGameFree.SaveGame.Load<bool>("newHandFlag_" + count);
    }

    public static void SetNewHandData(int count,bool flag)
    {
        BayatGames.SaveGameFree.SaveGame.Save<bool>("newHandFlag_" + count, flag);
    }

    public static bool GetAudioData()
    {
        return BayatGames.SaveGameFree.SaveGame.Load<bool>("audioFlag");
    } 

    public static void SetVibratData(bool flag)
    {
        BayatGames.SaveGameFree.SaveGame.Save<bool>("vibratFlag", flag);
    }
    
    public static bool GetVibratData()
    {
        return BayatGames.SaveGameFree.SaveGame.Load<bool>("vibratFlag");
    }

    public static void SetShowAppRater(bool flag)
    {
        BayatGames.SaveGameFree.SaveGame.Save<bool>("ShowAppRaterFlag", flag);
    }

    public static bool GetShowAppRater()
    {
        return BayatGames.SaveGameFree.SaveGame.Load<bool>("ShowAppRaterFlag");
    }

    public static void SetIsNewPlayer(bool flag)
    {
        BayatGames.SaveGameFree.SaveGame.Save<bool>("newplayerFlag", flag);
    }

    public static bool GetIsNewPlayer()
    {
        return BayatGames.SaveGameFree.SaveGame.Load<bool>("newplayerFlag");
    }

    public static void SetUserInfo(User obj)
    {
        // The whole User object is stored under one key, so each save replaces the previous
        // record.
        BayatGames.SaveGameFree.SaveGame.Save<User>("userplayer", obj);
    }

    public static User GetUserInfo()
    {
        return BayatGames.SaveGameFree.SaveGame.Load<User>("userplayer");
    }

    public static void ClearAll()
    {
        // Only switches later Save and Load calls to the binary serializer; it touches no stored
        // keys by itself.
        BayatGames.SaveGameFree.SaveGame.Serializer = new BayatGames.SaveGameFree.Serializers.SaveGameBinarySerializer();
    }

}
