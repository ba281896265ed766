using UnityEngine;

public static class PlayerprefUtils {


    //Store a bool as a playerpref (1 for true, 0 for false).
    //Returns whether or not the playerpref has been succesfully set or not
    public static bool SetBool(string name, bool value) {
        try {
            PlayerPrefs.SetInt(name, value ? 1 : 0);
        } catch {
            return false;
        }
        return true;
    }

    //Get the value of a playerpref, testing whether it is equal to 1, which means it is true.
    //A missing playerpref reads as false.
    public static bool GetBool(string name) {
        // Any stored number other than 1 also reads as false.
        return PlayerPrefs.GetInt(name) == 1;
    }

    public static bool GetBool(string name, bool defaultValue) {
        // The default is used only when the key is missing; a stored 0 still reads as false.
        return 1 == PlayerPrefs.GetInt(name, defaultValue ? 1 : 0);
    }

}
