/*
 * Shows the SDK-reported company name and toggles a phone object on enable. On start, it maps the
 * name to a CompanyName member and downloads two text files from a URL built from that member.
 * Each download fills xy or zc, then ChangeSize grows _xyRect and _zcRect to fit the text heights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AboutUI : MonoBehaviour
{
    /// <summary>
    /// Set once in Start from GetName; its member name becomes the folder segment of the download
    /// URL.
    /// </summary>
    CompanyName company;
    public Text companyName;
    public Text zc;
    public Text xy;
    public GameObject telPhone;
    public RectTransform _xyRect;
    public RectTransform _zcRect;
    void Start()
    {
        if (UnityCallSDK.Instance.companyName != null)
        {
            this.company = GYManager.GetName(UnityCallSDK.Instance.companyName);
            Debug.Log("companyName========" + this.company.ToString());
            // For example, a name mapped to CompanyName.cchl fetches .../raw/cchl/yhxy.txt and
            // .../raw/cchl/yszc.txt; an unmatched name uses the folder None.
            this.Load("https://downloads.example/apk/raw/", company.ToString());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        // Runs before Start on first activation and again on each re-enable; an empty name leaves
        // the label's existing text.
        if(UnityCallSDK.Instance.companyName != "")
        {
            companyName.text = "公司名称：" + UnityCallSDK.Instance.companyName;
        }
        string str = UnityCallSDK.U3dCallSDKReturnString("100")[0];
        if(telPhone)
        {
            // The phone object is shown only when the first value returned for request "100" is
            // exactly "1".
            telPhone.SetActive(str == "1");
        }
    }
    public enum CompanyName
    {
        None,
        cchl,
        ccsk,
        hs,
        jfh,
        lyt,
        sns,
        szlh,
        yly,
        zjld,
        zyhl,
        zytd
    }
    public static class GYManager
    {
        /// <summary>
        /// Tests substrings in the listed order and returns the first match, so a name holding two
        /// keys maps to the earlier one.
        /// </summary>
        public static CompanyName GetName(string companyName)
        {
            if(companyName.Contains("璀璨互联"))
            {
                return CompanyName.cchl;
            }
            else if(companyName.Contains("璀璨时空"))
            {
                return CompanyName.ccsk;
            }
            else if(companyName.Contains("瀚索软件"))
            {
                return CompanyName.hs;
            }
            else if(companyName.Contains("金凤凰"))
            {
                return CompanyName.jfh;
            }
            else if (companyName.Contains("灵运通"))
            {
                return CompanyName.lyt;
            }
            else if (companyName.Contains("赛诺斯"))
            {
                return CompanyName.sns;
            }
            else if (companyName.Contains("塞卓联合"))
            {
                return CompanyName.szlh;
            }
            else if (companyName.Contains("跃乐游"))
            {
                return CompanyName.yly;
            }
            else if (companyName.Contains("指尖灵动"))
            {
                return CompanyName.zjld;
            }
            else if (companyName.Contains("掌娱互联"))
            {
                return CompanyName.zyhl;
            }
            else if (companyName.Contains("指娱天地"))
            {
                return CompanyName.zytd;
            }
            else
            {
                return CompanyName.None;
            }
        }
    }
    #region URLSet
    public void Load(string path, string companyName)
    {
        string url = path + companyName;
        // The two downloads run as separate coroutines, so either may finish first.
        StartCoroutine(GetText(url, "yhxy"));
        StartCoroutine(GetText(url, "yszc"));
    }
    public IEnumerator GetText(string path, string fileName)
    {
        string url = path + "/" + fileName + ".txt";
        Debug.Log("info==" + url);
        WWW w = new WWW(url);
        yield return w;
        if (w.isDone)
        {
            // Any other file name changes no text but still triggers the resize.
            switch (fileName)
            {
                case "yhxy":
                    xy.text = w.text;
                    break;
                case "yszc":
                    zc.text = w.text;
                    break;
            }
            StartCoroutine(ChangeSize());
        }
    }
    IEnumerator ChangeSize()
    {
        // Waiting for end of frame lets the new text's layout update before its height is read.
        yield return new WaitForEndOfFrame();
        RectTransform xyTextRect = xy.GetComponent<RectTransform>();
        // Keeps each container's width and sets its height to the text height plus 20, so 300
        // becomes 320; both containers are resized after every download.
        _xyRect.sizeDelta = new Vector2(_xyRect.sizeDelta.x, xyTextRect.sizeDelta.y + 20);
        RectTransform zcTextRect = zc.GetComponent<RectTransform>();
        _zcRect.sizeDelta = new Vector2(_zcRect.sizeDelta.x, zcTextRect.sizeDelta.y + 20);
    }
    #endregion
}
