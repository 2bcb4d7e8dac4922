/// <summary>
/// The company's info, asked of the server once; empty until the answer comes.
/// </summary>
public class CompanyManager
{
    private CompanyInfo companyInfo = new CompanyInfo();
    /// <summary>
    /// One request object is reused, so OnHandleCompanyInfo reads the latest answer from wt rather
    /// than from its argument.
    /// </summary>
    private WwwText wt = new WwwText();

    public CompanyInfo CompanyInfo
    {
        get { return companyInfo; }
    }

    public void RequestCompanyInfo()
    {
        wt.SourceUrl = WebPath.GetCompanyInfo();
        WwwUpload.Post(wt, null, null, OnHandleCompanyInfo, false, false);
    }

    private void OnHandleCompanyInfo(WwwObject wo)
    {
        if (wt.NoneError)
        {
            GetCompanyInfoAnalysis analysis = JsonAnalysis.FromJson<GetCompanyInfoAnalysis>(wt.TextContent);
            // An answer that does not parse, reports failure or carries no data leaves the
            // previous info in place.
            if (analysis != null && analysis.Success() && analysis.Data != null)
            {
                companyInfo = analysis.Data;
            }
        }
    }
}
