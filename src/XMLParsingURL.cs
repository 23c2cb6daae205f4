/*
 * Loads a remote XML document at startup when the device reports network reachability and reads
 * the first HillDashRacing entry under AndroidGames. For each of three ad slots whose image is
 * assigned and whose flag reads YES, it stores that slot's image and link URLs and starts a
 * coroutine that downloads the image into the slot. Click handlers open the stored link for each
 * slot. Only the entrance slot is switched active here; the menu slots keep their scene state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class XMLParsingURL : MonoBehaviour
{
    private XmlDocument xmlDoc;
    private XmlNodeList nodes;
    [Header("Entrance AD")]
    public RawImage Entrance_AD_Image;
    [HideInInspector]
    public string Entrance_AD_ImageURL;
    [HideInInspector]
    public string Entrance_AD_Link;
    private string XML_URL = "http://www.promo-studio.example/crosspromotions.xml";
    [Space]
    [Header("Menu AD")]
    public RawImage Menu_LAD_Image;
    [HideInInspector]
    public string Menu_LAD_ImageURL;
    public string Menu_LAD_Link;
    [Space]
    public RawImage Menu_RAD_Image;
    [HideInInspector]
    public string Menu_RAD_ImageURL;
    public string Menu_RAD_Link;

    private void Awake()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTD processing is prohibited, so a document that declares a DTD makes the load throw
            // instead of being parsed.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            using (XmlReader reader = XmlReader.Create(XML_URL, settings))
            {
                xmlDoc.Load(reader);
            }

            // Only the first matching node is read below; each flag is trimmed before comparing,
            // and the match is case-sensitive, so 'yes' leaves the slot untouched.
            nodes = xmlDoc.DocumentElement.SelectNodes("/AndroidGames/HillDashRacing");
            /*    FOR ENTRANCE AD    */
            if (Entrance_AD_Image && nodes[0]["EntranceAd"].InnerText.Trim().Equals("YES"))
            {
                Entrance_AD_Image.gameObject.SetActive(true);
                Entrance_AD_ImageURL = nodes[0]["EntranceAdImageURL"].InnerText;
                Entrance_AD_Link = nodes[0]["EntranceAdLink"].InnerText;
                StartCoroutine(FetchEntranceAdFromXML());
            }    
            /*    FOR MENU LARGE AD   */
            if (Menu_LAD_Image && nodes[0]["MenuLAd"].InnerText.Trim().Equals("YES"))
            {
                Menu_LAD_ImageURL = nodes[0]["MenuLAdImageURL"].InnerText;
                Menu_LAD_Link = nodes[0]["MenuLAdLink"].InnerText;
                StartCoroutine(FetchMenuLAdFromXML());
            }    
            /*    FOR MENU RECTANGLE AD    */
            if (Menu_RAD_Image && nodes[0]["MenuRAd"].InnerText.Trim().Equals("YES"))
            {
                Menu_RAD_ImageURL = nodes[0]["MenuRAdImageURL"].InnerText;
                Menu_RAD_Link = nodes[0]["MenuRAdLink"].InnerText;
                StartCoroutine(FetchMenuRAdFromXML());
            }
        }
    }
    IEnumerator FetchEntranceAdFromXML()
    {
        WWW www = new WWW(Entrance_AD_ImageURL.Trim());
        // Waits until the download finishes; the slot is checked again afterwards because the
        // image object may have been destroyed in the meantime.
        yield return www;
        if (Entrance_AD_Image)
        {
            Entrance_AD_Image.texture = www.texture;
        }
        www.Dispose();
    }
    IEnumerator FetchMenuLAdFromXML()
    {
        WWW www = new WWW(Menu_LAD_ImageURL.Trim());
        yield return www;
        if (Menu_LAD_Image)
        {
            Menu_LAD_Image.texture = www.texture;
        }
        www.Dispose();
    }
    IEnumerator FetchMenuRAdFromXML()
    {
        WWW www = new WWW(Menu_RAD_ImageURL.Trim());
        yield return www;
        if (Menu_RAD_Image)
        {
            Menu_RAD_Image.texture = www.texture;
        }
        www.Dispose();
    }
    /// <summary>
    /// The link is trimmed because the XML text may carry surrounding whitespace that a URL should
    /// not include.
    /// </summary>
    public void OnEntranceAdClick()
    {
        Application.OpenURL(Entrance_AD_Link.Trim());
    }
    public void OnMenuLAdClick()
    {
        Application.OpenURL(Menu_LAD_Link.Trim());
    }
    public void OnMenuRAdClick()
    {
        Application.OpenURL(Menu_RAD_Link.Trim());
    }
}
