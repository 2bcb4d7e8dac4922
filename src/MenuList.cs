/*
 * A dropdown menu page whose buttons open, save or start a new project, show the history or build
 * panels, or quit; most of them hide the menu afterwards. New first asks whether to save, and
 * isNewClick and saveNew carry that answer through OnSaveClick and OnSaveEnd, so the scene reloads
 * only after a save or a refusal to save. Saving writes JsonAnalysis output of ThemeData.Instance
 * to the chosen path, and opening hands the file's text to ThemeLoader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuList : Page
{
    #region 菜单项定义

    [SerializeField] Button button_New = null;
    [SerializeField] Button button_Open = null;
    [SerializeField] Button button_Save = null;
    [SerializeField] Button button_Editor = null;
    [SerializeField] Button button_InportSection = null;
    [SerializeField] Button button_Resources = null;
    [SerializeField] Button button_Build = null;
    [SerializeField] Button button_History = null;
    [SerializeField] HistoryPage historyPage = null;
    [SerializeField] Button button_Exit = null;
    #endregion
    /// <summary>
    /// Set by New; cleared when the flow ends by declining to save, cancelling the save dialog, or
    /// not overwriting.
    /// </summary>
    public bool isNewClick = false;
    /// <summary>
    /// True only while a save started from New is pending; a cancel or a failed write clears it so
    /// no reload follows.
    /// </summary>
    private bool saveNew = false;

    /// <summary>
    /// Shared with OnSaveEnd, which writes to whatever path the last save dialog returned.
    /// </summary>
    private string savePath = string.Empty;
    public override void Start()
    {
        base.Start();

        button_New.onClick.AddListener(OnNewClick);
        button_Open.onClick.AddListener(OnOpenClick);
        button_Save.onClick.AddListener(OnSaveClick);
        button_History.onClick.AddListener(OnHistoryClick);
        button_Exit.onClick.AddListener(OnExitClick);
        button_Editor.onClick.AddListener(OnEditorClick);
        button_InportSection.onClick.AddListener(OnInportClick);
        button_Resources.onClick.AddListener(OnResourcesClick);
        button_Build.onClick.AddListener(OnBuildClick);

    }

    public override void Display(bool state)
    {
        base.Display(state);
    }

    private void OnEditorClick()
    {
        BuildPanel.Instance.Display(false);

        Display(false);
    }

    private void OnInportClick()
    {
        string userpath = FileFrom.OpenFile("打开工程文件", false, "Json文件(*.json)\0*.json\0", "json");

        if (string.IsNullOrEmpty(userpath))
        {
            MessageBox.DisplayBoxDelay("取消!", 1, null);
        }
        else
        {
            MessageBox.DisplayBox("数据解析错误！请确认文件正确！");
        }

        Display(false);
    }

    private void OnNewClick()
    {
        MessageBox.DisplayBox("是否保存当前工程？", OnNewEnd);
        isNewClick = true;
    }

    private void OnNewEnd(MessageResult mr)
    {
        // OK saves first and leaves the reload to the save path; any other answer reloads the
        // active scene at once.
        if (mr == MessageResult.OK)
        {
            saveNew = true;
            this.OnSaveClick();
        }
        else
        {
            isNewClick = false;
            SceneController.JumpToScene(SceneManager.GetActiveScene().name);
        }
    }

    private void OnOpenClick()
    {
        string userpath = FileFrom.OpenFile("打开工程文件", false, "工程文件(*.yjh)\0*.yjh\0", "yjh");

        if (string.IsNullOrEmpty(userpath))
        {
            MessageBox.DisplayBoxDelay("取消!", 1, null);
        }
        else
        {
            try
            {
                string loadData = FileHelper.ReadFromFile(userpath);

                ThemeLoader.LoadThemeObjects(loadData);
            }
            catch(UnityException e)
            {
                EditorDebug.Log(e);
                MessageBox.DisplayBox("数据解析错误！请确认文件正确！");
            }
        }

        Display(false);
    }

    private void OnSaveClick()
    {
        // The menu is hidden before the file dialog opens.
        Display(false);

        savePath = FileFrom.SaveFile("保存工程文件", false, "工程文件(*.yjh)\0*.yjh\0", "yjh");

        if (!string.IsNullOrEmpty(savePath))
        {
            if (FileHelper.ExitFile(savePath))
            {
                // The overwrite prompt does not block, so the write and any reload wait for the answer.
                MessageBox.DisplayBox("是否覆盖文件？", mr =>
                {
                    OnSaveEnd(mr);
                    if (mr == MessageResult.OK && saveNew)
                    {
                        SceneController.JumpToScene(SceneManager.GetActiveScene().name);
                    }
                    else
                    {
                        // A refused overwrite, or an overwrite not started from New, clears both
                        // flags so a later Save does not reload.
                        saveNew = false;
                        isNewClick = false;
                    }
                });
                return;
            }

            // No file exists at the path yet, so the write happens without asking.
            OnSaveEnd(MessageResult.OK);
        }
        else
        {
            MessageBox.DisplayBoxDelay("取消!", 1, null);
            saveNew = false;
            isNewClick = false;
        }

        // Reached after a direct write or a cancelled dialog; cancelling has already cleared
        // saveNew, so only a save started from New reloads here.
        if (saveNew)
        {
            SceneController.JumpToScene(SceneManager.GetActiveScene().name);
        }
    }

    private void OnSaveEnd(MessageResult arg0)
    {
        if (arg0 == MessageResult.OK)
        {
            try
            {
                string userjson = JsonAnalysis.ToJson(ThemeData.Instance);

              FileHelper.WriteIntoFile(savePath, userjson);
            }
            catch
            {
                // Clearing saveNew here stops both OnSaveClick and the overwrite callback from
                // reloading after a failed write.
                saveNew = false;
                MessageBox.DisplayBox("数据解析错误！请确认文件正确！");
            }
        }
    }

    private void OnResourcesClick()
    {
        BuildPanel.Instance.Display(false);

        Display(false);
    }

    private void OnBuildClick()
    {
        BuildPanel.Instance.Display(true);

        Display(false);
    }

    private void OnHistoryClick()
    {
        historyPage.Display(true);

        Display(false);
    }

    private void OnExitClick()
    {
        Application.Quit();
    }
}
