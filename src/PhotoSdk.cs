using System.IO;
using UnityEngine;

/// <summary>
/// Stands in for the device's photo album, which this machine does not have: the picture "picked"
/// is the file that a user put at persistentDataPath/image.png, where the native picker saves its
/// pick. With a file there it reports GetPhotoSuccess; with none, nothing.
/// </summary>
public class PhotoSdk
{
    private static PhotoSdk instance;

    public static PhotoSdk Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PhotoSdk();
            }
            return instance;
        }
    }

    public void OpenPhoto()
    {
        string path = Application.persistentDataPath + "/image.png";
        if (File.Exists(path))
        {
            Messenger.Broadcast<string>(Events.HomeEvent.GetPhotoSuccess, "image.png");
        }
    }
}
