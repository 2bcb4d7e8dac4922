/*
 * Fades the logo in, shows a slider that fills for about one second, then fades the logo out and
 * deactivates this object. Start hides the slider and makes the logo fully transparent, then
 * starts the single coroutine that runs these three phases frame by frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公司的LOGO播放
/// </summary>
public class SplashScreen : Page
{
    [SerializeField]
    private Image logo;
    [SerializeField]
    private Slider slider;

    public override void Start()
    {
        base.Start();
        slider.gameObject.SetActive(false);
        Display(true);
        c = Color.white;
        c.a = 0;
        logo.color = c;
        StartCoroutine(LoadSplashScreen());
    }

    private Color c;

	IEnumerator LoadSplashScreen()
	{
        float time = 0f;
        while (time <1f)
	    {
	        time += Time.deltaTime;
	        // The factor is doubled, so alpha reaches 1 at half a second (time 0.25 gives 0.5).
	        // Lerp clamps, so alpha stays at 1 for the rest of this loop.
	        c.a=Mathf.Lerp(0f, 1f,time*2f);
	        logo.color = c;
            yield return null;
	    }
	    time = 0f;
	    slider.gameObject.SetActive(true);
        while (time <1f)
	    {
	        time += Time.deltaTime;
	        slider.value = time;
            yield return null;
	    }
	    slider.gameObject.SetActive(false);
	    // time enters this loop just above 1 from the slider phase, so the fade-out takes about
	    // one second.
	    while (time>0f)
	    {
	        time -= Time.deltaTime;
	        c.a=Mathf.Lerp(0f, 1f,time);
	        logo.color = c;
            yield return null;
	    }
        gameObject.SetActive(false);
    }
}
