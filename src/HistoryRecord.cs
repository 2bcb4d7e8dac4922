/*
 * Every 30 seconds, starting 30 seconds after Start, the theme data is written as JSON to a
 * timestamped file under dataPath/backup, and the history page is then refreshed. BackRecord keeps
 * at most five entries and deletes the oldest file before adding a new one. It rewrites the
 * backinfo index after each backup, and Start reloads that index or creates an empty one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BackRecord
{
    [System.Serializable]
    public class RecordInfo
    {
        public string path = string.Empty;
        public string time = string.Empty;
    }

    public List<RecordInfo> backupInfoList = new List<RecordInfo>();

    public void AddNewRecord()
    {
        // Once five entries exist, the oldest file and its entry are removed first, so the list
        // stays at five; e.g. the sixth backup removes the first.
        if(backupInfoList.Count >= 5)
        {
            FileHelper.DeleteFile(Application.dataPath + backupInfoList[0].path);
            backupInfoList.RemoveAt(0);
        }

        RecordInfo info = new RecordInfo();

        // Hyphens stand in for colons in the time, and the same string becomes the file name.
        info.time = System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
        info.path = "/backup/b_" + info.time;

        string objectJson = JsonAnalysis.ToJson(ThemeData.Instance);

        FileHelper.WriteIntoFile(Application.dataPath + info.path, objectJson);

        backupInfoList.Add(info);

        // The index is saved after the list changes, so it matches the backup files on disk.
        string backupJson = JsonUtility.ToJson(this);
        FileHelper.WriteIntoFile(Application.dataPath + "/backup/backinfo", backupJson);
    }
}

public class HistoryRecord : MonoBehaviour
{
    public HistoryPage historyPage;
    public BackRecord backRecord = new BackRecord();

    private void Start()
    {
        if (!FileHelper.ExitFolder(Application.dataPath + "/backup/"))
            FileHelper.CreateFolder(Application.dataPath + "/backup/");

        string readJson = FileHelper.ReadFromFile(Application.dataPath + "/backup/backinfo");

        if (string.IsNullOrEmpty(readJson))
        {
            readJson = JsonUtility.ToJson(backRecord);
            FileHelper.WriteIntoFile(Application.dataPath + "/backup/backinfo", readJson);

        }
        else
        {
            backRecord = JsonUtility.FromJson<BackRecord>(readJson);
        }
        InvokeRepeating("StartRecord", 30, 30);
    }

    void StartRecord()
    {
        StartCoroutine(RecordAnysc());
    }

    IEnumerator RecordAnysc()
    {
        backRecord.AddNewRecord();
        // UpdateHistory runs one frame after the backup is written.
        yield return null;
        historyPage.UpdateHistory();
    }

    void AddToArray(string path)
    {
    }
}
