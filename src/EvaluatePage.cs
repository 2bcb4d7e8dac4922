/*
 * Builds and shows a child's evaluation report. GetReportResult posts the training mode, target
 * and batch number, and its handler draws the scores. It then chains a token request, report
 * creation and a report fetch by code. Display(true) starts CheckReport, which polls the shared
 * reportCode until RequestCreateReport sets it and then fetches the report into checkPage.
 * GetReportResult clears reportCode first, so the poll waits for the new code.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;

public class EvaluatePage : Page
{
	/// <summary>
	/// Receives the fetched report and the report code, and is then shown.
	/// </summary>
	[SerializeField]
	private CheckPage checkPage;

	[SerializeField]
	private Button button_Return;
	[SerializeField]
	private Button button_Order;
	[SerializeField]
	private Button button_Download;
	[SerializeField]
	private Button button_Share;
	[SerializeField]
	private Button button_Pay;

	[SerializeField]
	private Text textFontContent;

	[SerializeField]
	private Dropdown dropdown_Chocie;

	// 报告显示相关
	[SerializeField]
	private List<Text> textScoreList = new List<Text>();
	[SerializeField]
	private List<RectTransform> tranPosList = new List<RectTransform>();
	[SerializeField]
	private List<UIDrawMesh> uiMeshList = new List<UIDrawMesh>();
	private RectTransform rightRoot;
	private RectTransform leftRoot;
	/// <summary>
	/// Direction vectors for the score markers, each scaled by score/100; for example, a score of
	/// 80 at index 0 places the marker at (0, 240, 0).
	/// </summary>
	private Vector3[] vecList = new Vector3[6]
	{new Vector3(0f , 300f ,0f),new Vector3(260f,150f,0f),new Vector3(0f,-300f,0f), new Vector3(-260f,-150f,0f),new Vector3(-260f,150f,0f),new Vector3(260f,-150f,0f)};


	[SerializeField]
	private GameObject go_Reporting;
	[SerializeField]
	private GameObject go_PayPage;

	[SerializeField]
	private GameObject SharePage;

	private WwwText wt = new WwwText();

	// 报告展示专用
	private ReportResult reportResult = new ReportResult();

	/// <summary>
	/// Index i of reportResult.Targets is paired with targetArr[i] when the report data is built.
	/// </summary>
	private string[] targetArr = { "计算力", "操作技能", "想象力", "语言力", "记忆力", "观察力", "情绪智力", "思维力" };

	private string[] labelArr = new string[7] { "注意稳定性", "注意广度", "注意转移", "注意分配", "注意集中性", "注意的意识性", "注意选择性" };

	/// <summary>
	/// Level phrases chosen by GetTextContent1 (index 0 = lowest) and GetTextContent2.
	/// </summary>
	private string[] textContent1 = new string[5] { "注意困难", "注意力合格", "注意力良好", "注意力优秀", "注意力特别优秀" };
	private string[] textContent2 = new string[4] { "需要特别关注", "低于正常范围", "属于正常范围", "高于正常范围" };


	public override void Start()
	{
		base.Start();

		rightRoot = (RectTransform)ExtendTools.GetChild(transform, "rightImage");
		leftRoot = (RectTransform)ExtendTools.GetChild(transform, "leftImage");

		button_Return.onClick.AddListener(EventOnClickReturn);
		button_Pay.onClick.AddListener(EventOnClickPay);
		button_Order.onClick.AddListener(EventOnClickOrder);
		// The download button uses the same handler as the pay button.
		button_Download.onClick.AddListener(EventOnClickPay);
		button_Share.onClick.AddListener(EventOnClickShare);

		dropdown_Chocie.onValueChanged.AddListener(DropChocie);

	}

	private void EventOnClickReturn()
	{
		SceneController.JumpToScene("Home2");
	}

	private void UpdateDisplay()
	{
		// When there are no targets the scores are zeroed and nothing further is shown.
		if (reportResult.Targets == null || reportResult.Targets.Count == 0)
		{
			for (int i = 0; i < textScoreList.Count; i++)
			{
				textScoreList[i].text = "0";
				textScoreList[i].color = new Color(255 / 255f, 73 / 255f, 73 / 255f, 255 / 255f);
				tranPosList[i].localPosition = new Vector3(0f, 0f, 0f);
			}

			return;
		}

		float mScore = 0f;
		for (int i = 0; i < textScoreList.Count; i++)
		{
			// Only as many targets as there are score Texts are shown, and the rest are ignored.
			// Each StageAvg must parse as a float, or float.Parse throws.
			if (i < reportResult.Targets.Count)
			{
				string mStr = reportResult.Targets[i].StageAvg;
				float mFloat = float.Parse(mStr);

				mScore += mFloat;

				textScoreList[i].text = mFloat.ToString("0.00");

				if (mFloat > 90)
				{
					textScoreList[i].color = new Color(3 / 255f, 184 / 255f, 97 / 255f, 1);
				}
				else
				{
					textScoreList[i].color = new Color(255 / 255f, 73 / 255f, 73 / 255f, 255 / 255f);
				}


				// The clamp to 5 keeps a low-scoring marker just off the centre; for example, 3 is
				// placed at 5% of its vector.
				if (mFloat < 5)
				{
					mFloat = 5;
				}

				mFloat /= 100;

				tranPosList[i].anchoredPosition3D = new Vector3(vecList[i].x * mFloat, vecList[i].y * mFloat, 0);

			}
		}

		float mLabel = 0;
		for (int i = 0; i < reportResult.LabelAverage.Count; i++)
		{

			string mStr = reportResult.LabelAverage[i];
			float mFloat = float.Parse(mStr);
			mLabel += mFloat;
		}

		// The target sum is always divided by 6 and the label sum by 4, whatever their counts; for
		// example, a target sum of 510 gives 85, which is textContent1[3].
		string mLevel = GetTextContent1(mScore / 6);
		string mLevel2 = GetTextContent2(mLabel / 4);

		textFontContent.text = "　　根据系统评测，您孩子的注意力综合品质处于" + mLevel + "水平，心理品质发展处于" + mLevel2 + "水平，具体分项能力分析请耐心阅读完整报告，读完整份报告，您大概需要5分钟时间。";

		// Unity cannot start a coroutine on an inactive object, hence the check.
		if (gameObject.activeSelf)
			StartCoroutine(WaitDisplayDrawUI());

	}

	private string GetTextContent1(float score)
	{
		string mStr = string.Empty;

		// Bands: 95 and up, 85–95, 75–85, 65–75, and below 65. A NaN score matches no band and
		// returns the empty string.
		if (score >= 95)
		{
			mStr = textContent1[4];
		}
		else if (score >= 85 && score < 95)
		{
			mStr = textContent1[3];
		}
		else if (score >= 75 && score < 85)
		{
			mStr = textContent1[2];
		}
		else if (score >= 65 && score < 75)
		{
			mStr = textContent1[1];
		}
		else if (score < 65)
		{
			mStr = textContent1[0];
		}

		return mStr;
	}

	private string GetTextContent2(float score)
	{
		string mStr = string.Empty;

		// Bands: 95 and up, 85–95, 70–85, and below 70.
		if (score >= 95)
		{
			mStr = textContent2[3];
		}
		else if (score >= 85 && score < 95)
		{
			mStr = textContent2[2];
		}
		else if (score >= 70 && score < 85)
		{
			mStr = textContent2[1];
		}
		else if (score < 70)
		{
			mStr = textContent2[0];
		}

		return mStr;
	}

	IEnumerator WaitDisplayDrawUI()
	{
		// Each UIDrawMesh is disabled and then re-enabled 0.2 s later, after UpdateDisplay has
		// moved the markers.
		for (int i = 0; i < uiMeshList.Count; i++)
		{
			uiMeshList[i].enabled = false;
		}

		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < uiMeshList.Count; i++)
		{
			uiMeshList[i].enabled = true;
		}

		yield return new WaitForSeconds(0.2f);

		yield return null;
	}

	private void EventOnClickOrder()
	{
		ParentOperateData.Instance.CurrentOpeType = ParentOperateType.ClassShop;
		// 特殊需要, 跳转到Home2 
		SceneController.JumpToScene("Home2");
	}

	/// <summary>
	/// 下载
	/// </summary>
	private void EventOnClickDownload()
	{
		go_PayPage.SetActive(true);

	}

	private void EventOnClickPay()
	{
		ParentOperateData.Instance.CurrentOpeType = ParentOperateType.Report;
		// 特殊需要, 跳转到Home2 
		SceneController.JumpToScene("Home2");
	}

	private void EventOnClickShare()
	{
		if (SharePage)
		{
			ExtendTools.SetGameObjectActive(SharePage.transform, true);
		}
	}


	private void DropChocie(int index)
	{

	}
	// 显示面板
	public override void Display(bool state)
	{
		base.Display(state);
		// Showing the page turns on the "reporting" object and starts the poll that waits for
		// reportCode.
		if (state)
		{
			go_Reporting.SetActive(true);
			StartCoroutine(CheckReport());
		}
	}

	public void GetReportResult()
	{
		// Clearing the code first makes CheckReport wait for the code this request chain produces.
		// CurrentStageInfoList must have at least one entry.
		reportCode = string.Empty;

		WWWForm wForm = new WWWForm();

		WwwRequest.SourceUrl = WebPath.GetReportResult();
		wForm.AddField("trainingMode", StageLoader.StageLoaderData.TrainingMode);
		wForm.AddField("target", StageLoader.StageLoaderData.TrainTarget);
		wForm.AddField("batchesNumber", StageLoader.StageLoaderData.CurrentStageInfoList[0].BatchesNumber);

		Debug.Log("获取报告结果请求数据 trainingMode:" + StageLoader.StageLoaderData.TrainingMode + ",target:" + StageLoader.StageLoaderData.TrainTarget + ",batchesNumber:" + StageLoader.StageLoaderData.CurrentStageInfoList[0].BatchesNumber);

		WwwUpload.Post(WwwRequest, wForm, null, OnHandleGetReportResult, true, true);
	}

	IEnumerator CheckReport()
	{
		// Polls every 0.1 s and requests the report exactly once after a code appears.
		while (string.IsNullOrEmpty(reportCode))
		{
			yield return new WaitForSeconds(0.1f);

		}

		RequestCheckReport(reportCode);

		yield return null;
	}

	/// <summary>
	/// 处理获取报告结果返回
	/// </summary>
	private void OnHandleGetReportResult(WwwObject arg0)
	{

		if (WwwRequest.NoneError)
		{
			Debug.Log("评价报告结果：" + WwwRequest.TextContent);

			var info = new ReportResultAnalysis();
			info = JsonAnalysis.FromJson<ReportResultAnalysis>(WwwRequest.TextContent);

			// On success the report is drawn immediately, and the token request runs on
			// App.Instance so that it does not depend on this page's object.
			if (info.Success())
			{
				reportResult = info.Data;
				UpdateDisplay();

				go_Reporting.SetActive(false);

				//先请求获取Token 再请求获取报告
				App.Instance.StartCoroutine(RequestGetReportToken());
			}
			else
			{
				// Any failure here shows a delayed message and closes the page.
				MessageBox.DisplayBoxDelay("网络异常，生成报告失败", 2f);
				Display(false);
			}

		}
		else
		{
			MessageBox.DisplayBoxDelay("网络异常，生成报告失败", 2f);
			Debug.Log("获取报告结果失败");

			Display(false);
		}

	}

	private IEnumerator RequestGetReportToken()
	{
		UnityWebRequest request = new UnityWebRequest(WebPath.GetReportToken(), UnityWebRequest.kHttpVerbPOST);

		TestInfo data = new TestInfo();
		data.Password = "YOUR_REPORT_PASSWORD";
		data.Phone = "10000000000";

		string jsonData = JsonUtility.ToJson(data);
		byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
		request.uploadHandler = new UploadHandlerRaw(postBytes);
		request.downloadHandler = new DownloadHandlerBuffer();
		request.SetRequestHeader("Content-Type", "application/json");

		yield return request.Send();

		// Only a 200 reply with Info stores the token and starts report creation; lost-token codes
		// show a message that leads back to login.
		if (request.responseCode == 200)
		{
			var mStr = request.downloadHandler.text;


			var model = new UserTokenInfo();
			model = JsonAnalysis.FromJson<UserTokenInfo>(mStr);

			// A 200 response with no Info shows a message and the report is not created.
			if (model == null || model.Info == null)
			{
				MessageBox.DisplayBox("网络异常,请稍后再试");
				yield break;
			}

			UserModel.Instance.reportToken = model.Info.Token;

			App.Instance.StartCoroutine(RequestCreateReport());
		}
		else if (WwwCode.IsTokenLose(request.responseCode.ToString()))
		{
			string mStr = "token失效,请重新登录";

			MessageBox.DisplayBox(mStr, Common.EnterLogon);
		}
		else
		{
			MessageBox.DisplayBox("网络异常,请稍后再试");
		}
	}


	/// <summary>
	/// 生成报告
	/// </summary>
	private IEnumerator RequestCreateReport()
    {
		UnityWebRequest request = new UnityWebRequest(WebPath.GetCreateReport(), UnityWebRequest.kHttpVerbPOST);

		// A null result means the score data could not be built; the request is then abandoned
		// with a message.
		CreateReportInfo data = CreateReportSendData();

		if (data == null)
		{
			MessageBox.DisplayBox("网络异常, 请稍后再试");
			yield break;
		}

		data.Type = "test";
		data.UserId = UserModel.Instance.LoginUserInfo.Id;
		data.ChildId = UserModel.Instance.UserChildInfo.Id;
		data.ChildName = UserModel.Instance.UserChildInfo.NickName;
		data.ChildBirthday = UserModel.Instance.UserChildInfo.Birthday;
		// Sex must be a numeric string; this parse sits outside the try in CreateReportSendData.
		data.ChildSex = int.Parse(UserModel.Instance.UserChildInfo.Sex);

		string jsonData = JsonUtility.ToJson(data);
		byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
		request.uploadHandler = new UploadHandlerRaw(postBytes);
		request.downloadHandler = new DownloadHandlerBuffer();
		request.SetRequestHeader("Content-Type", "application/json");
		// Uses the token stored by RequestGetReportToken, so that coroutine must finish first.
		request.SetRequestHeader("Token", UserModel.Instance.reportToken);

		yield return request.Send();

		

		Debug.Log("Status Code: " + request.downloadHandler.text);

		if (request.responseCode == 200)
        {

            var mStr = request.downloadHandler.text;


            var model = new ReportCreateBackAnalysisBaseClass();

            model = JsonAnalysis.FromJson<ReportCreateBackAnalysisBaseClass>(mStr);


            Debug.Log("生成报告反馈信息：" + mStr);

            // Setting reportCode here releases the CheckReport poll.
            if (model != null && model.Info != null)
            {
                reportCode = model.Info.Code;
            }

        }
        else if (WwwCode.IsTokenLose(request.responseCode.ToString()))
        {
			string mStr = "token失效,请重新登录";

			MessageBox.DisplayBox(mStr, Common.EnterLogon);
		}
        else
        {
			MessageBox.DisplayBox("网络异常, 请稍后再试");
        }
    }

	private CreateReportInfo CreateReportSendData()
	{
		var model = new CreateReportInfo();

		// Any exception from parsing or indexing makes the method return null.
		try
		{
			float mAttentionSum = 0;
			float mAbilitySum = 0;

			int mCount = 0;

			string mBirthdayStr = UserModel.Instance.UserChildInfo.Birthday;

			string mCurrentTime;

			string mTimeNow = DateTime.Today.ToString("yyyyMMdd");

			// The age comes from the difference of the two yyyyMMdd numbers with the last four
			// digits dropped; for example, 69695 gives 6. A difference of four digits or fewer
			// leaves ages at 0.
			int currentAge = int.Parse(mTimeNow) - int.Parse(mBirthdayStr.Replace("-", string.Empty));

			mCurrentTime = currentAge.ToString();

			int ages = 0;

			if (mCurrentTime.Length > 4)
			{
				ages = int.Parse(mCurrentTime.Substring(0, mCurrentTime.Length - 4));
			}

			for (int i = 0; i < reportResult.Targets.Count; i++)
			{
				var scoreInfo = new ScoreInfo();

				//新版 7岁以下 6个能力参与评分
				if (ages < 7 && i != 1 && i != 6)
				{
					scoreInfo.DimensionOne = targetArr[i];
					scoreInfo.Score = float.Parse(reportResult.Targets[i].StageAvg);
					scoreInfo.Score = Mathf.Round(scoreInfo.Score * 100) / 100;

					mAbilitySum += scoreInfo.Score;

					mCount = 6;

					model.List.Add(scoreInfo);
				}
				//新版 7岁以上参与评分
				if (ages > 6 && i != 0 && i != 1 && i != 3 && i != 6)
				{
					scoreInfo.DimensionOne = targetArr[i];
					scoreInfo.Score = float.Parse(reportResult.Targets[i].StageAvg);
					scoreInfo.Score = Mathf.Round(scoreInfo.Score * 100) / 100;

					mAbilitySum += scoreInfo.Score;

					mCount = 4;

					model.List.Add(scoreInfo);
				}

			}

			//新版7岁以下
			if (ages < 7)
			{
				// Under 7, the last three label averages are left out. From 7 up all are used, and
				// more than seven labels would overrun labelArr and end in the catch.
				for (int i = 0; i < reportResult.LabelAverage.Count - 3; i++)
				{
					ScoreInfo scoreInfo2 = new ScoreInfo();
					scoreInfo2.DimensionOne = labelArr[i];
					scoreInfo2.Score = float.Parse(reportResult.LabelAverage[i]);
					scoreInfo2.Score = Mathf.Round(scoreInfo2.Score * 100) / 100;

					model.List.Add(scoreInfo2);

					// Only the first four labels feed the attention sum, which is then averaged
					// over 4.
					if (i <= 3)
					{
						mAttentionSum += scoreInfo2.Score;
					}
				}
			}

			//7岁以上
			if (ages > 6)
			{
				for (int i = 0; i < reportResult.LabelAverage.Count; i++)
				{
					var scoreInfo2 = new ScoreInfo();
					scoreInfo2.DimensionOne = labelArr[i];
					scoreInfo2.Score = float.Parse(reportResult.LabelAverage[i]);
					scoreInfo2.Score = Mathf.Round(scoreInfo2.Score * 100) / 100;

					model.List.Add(scoreInfo2);

					if (i <= 3)
					{
						mAttentionSum += scoreInfo2.Score;
					}
				}
			}

			var scoreInfo3 = new ScoreInfo();
			scoreInfo3.DimensionOne = "注意力综合特征";
			scoreInfo3.Score = mAttentionSum / 4;
			scoreInfo3.Score = Mathf.Round(scoreInfo3.Score * 100) / 100;

			model.List.Add(scoreInfo3);

			var scoreInfo4 = new ScoreInfo();
			scoreInfo4.DimensionOne = "认知活动综合特征";
			// If no target qualified, mCount stays 0, and the float division gives NaN or infinity
			// instead of throwing.
			scoreInfo4.Score = mAbilitySum / mCount;
			scoreInfo4.Score = Mathf.Round(scoreInfo4.Score * 100) / 100;

			model.List.Add(scoreInfo4);

			return model;
		}
		catch (Exception)
		{
			return null;
		}
		return model;

	}

	/// <summary>
	/// 获取报告
	/// </summary>
	private void RequestCheckReport(string code)
	{
		// The report code is passed as the "code" query parameter.
		wt.SourceUrl = string.Format(WebPath.GetCheckReport() + "?code={0}", code);

		WwwUpload.Get(wt, null, OnHandleGetReportInfo, false, false);
	}

	private void OnHandleGetReportInfo(WwwObject arg0)
	{
		if (wt.NoneError)
		{
			var info = JsonUtility.FromJson<ReportAnalysisBaseClass>(wt.TextContent);

			// A missing reply or a code other than "0" only adds a delayed message; checkPage is
			// initialised and shown in either case.
			if (info == null || info.Code != "0")
			{
				MessageBox.DisplayBoxDelay("网络异常，请稍后再试", 2f);
			}

			checkPage.initData(info, reportCode);

			checkPage.Display(true);


		}
		else
		{
			MessageBox.DisplayBoxDelay("网络异常，请稍后再试", 2f);
			Display(false);
			Debug.Log("操作失败");
		}
	}

	/// <summary>
	/// Empty until RequestCreateReport stores a code. GetReportResult clears it, and CheckReport
	/// polls it.
	/// </summary>
	private string reportCode = string.Empty;
}
