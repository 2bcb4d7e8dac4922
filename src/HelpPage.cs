/// <summary>
/// Page with no behaviour beyond the base Page setup in Start.
/// </summary>
public class HelpPage : Page {
    public override void Start()
    {
        base.Start();
    }

    void Update()
    {
    }
}
