using UnityEngine;

/// <summary>
/// A row of the help pages: the text of its tag and its pictures. A row that appends shows the
/// sign joining the two pictures.
/// </summary>
public class UIItem : MonoBehaviour
{
    public UILabel Label;
    public UITexture Tex;
    public UITexture Tex2;
    public GameObject AppendSign;

    private string _Tag;

    public void Init(string tag, bool isAppend, Texture tex, Texture tex2 = null)
    {
        _Tag = tag;
        Tex.mainTexture = tex;
        Tex2.mainTexture = tex2;
        Tex2.gameObject.SetActive(tex2 != null);
        AppendSign.SetActive(isAppend);
        Refresh();
    }

    /// <summary>
    /// Reads the text again, in the current language.
    /// </summary>
    public void Refresh()
    {
        Label.text = LangManager.Instance.GetText_tag(_Tag);
    }
}
