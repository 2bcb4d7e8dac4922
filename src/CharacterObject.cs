/*
 * Holds a character's data on top of the shared EObject fields: a speed string and five image
 * slots, each with a path and an unsaved texture. The image list getter fills null slots lazily,
 * so callers can index any of the five slots without null checks. CopyValue copies the base fields
 * and the speed. It copies image paths either as they are or, in a level that is neither a preview
 * nor an appointed stage, rewritten into a per-stage folder under persistentDataPath that keeps
 * only the file name.
 */
using UnityEngine;
using System;
using System.IO;


[Serializable]
public class CharacterObject : EObject
{
    [SerializeField]
    private string speed;
    [SerializeField]
    private CharacterImage[] characterImageList = new CharacterImage[5];

    public CharacterImage[] CharacterImageList
    {
        get
        {
            // Any null entry, for example after the setter receives an array with gaps, is
            // replaced with an empty CharacterImage. The array itself is returned, so changes to
            // entries affect this object.
            for (int i = 0; i < characterImageList.Length; i++)
            {
                if (characterImageList[i] == null)
                {
                    characterImageList[i] = new CharacterImage();
                }
            }
            return characterImageList;
        }

        set
        {
            characterImageList = value;
        }
    }
    public string Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
        }
    }

    /// <summary>
    /// 复制角色对象
    /// </summary>
    /// <param name="e">复制对象</param>
    public override void CopyValue(EObject e,bool copyall = false)
    {
        base.CopyValue(e,copyall);
        CharacterObject obj = (CharacterObject)e;
        if (!SceneLogicData.Instance.BIsPreview && SceneController.IsScene("LevelScene") && !SceneLogicData.Instance.BAppointStage)
        {
            // The loop is bounded by this object's array length, so the source must have at least
            // as many slots.
            for (int i = 0; i < CharacterImageList.Length; i++)
            {
                if (!string.IsNullOrEmpty(obj.CharacterImageList[i].Path))
                {
                    // Only the file name is kept. For example, "x/y/hero.png" becomes
                    // persistentDataPath +
                    // "/StageAsset/QingBao/ThemeDatas/{StageId}/CharacterList/hero.png", with
                    // StageId taken from the stage at GameIndex. An empty source path keeps this
                    // slot's existing path.
                    string[] value = obj.CharacterImageList[i].Path.Split('/');
                    CharacterImageList[i].Path = Application.persistentDataPath + $"/StageAsset/QingBao/ThemeDatas/{ StageLoader.StageLoaderData.CurrentStageInfoList[StageLoader.StageLoaderData.GameIndex].StageId}/CharacterList/" + value[value.Length - 1];
                }
            }
        }
        else
        {
            for (int i = 0; i < CharacterImageList.Length; i++)
            {
                // Outside that level case, paths are copied directly, empty ones included.
                CharacterImageList[i].Path = obj.CharacterImageList[i].Path;
            }
        }
        Speed = obj.speed;
    }
}
[Serializable]
public class CharacterImage
{
    [SerializeField]
    private string path;
    /// <summary>
    /// tex has no SerializeField, so only the path is saved.
    /// </summary>
    Texture2D tex;
    public string Path
    {
        get
        {
            // A path containing "http" is passed through StringChinaeseTounicode and the result is
            // written back to the field, so a read can change the stored value.
            if(!string.IsNullOrEmpty(path)&& path.Contains("http"))
            {
                path = path.StringChinaeseTounicode();
            }
            return path;
        }
        set
        {
            path = value;
        }
    }

    public Texture2D Tex
    {
        get
        {
            return tex;
        }

        set
        {
            tex = value;
        }
    }
}
