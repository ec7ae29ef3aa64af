/*
 * Holds one commentator quote's text, set by the constructor or through the serialized field, and
 * exposes it read-only as text.
 */
using UnityEngine;

/// <summary>
/// One of the commentator's quotes.
/// </summary>
[System.Serializable]
public class ggjSpeakerQuote
{
    #region Member Variables

    [SerializeField]
    private string m_Text = string.Empty;

    #endregion

    #region Constructor

    public ggjSpeakerQuote(string i_Text)
    {
        m_Text = i_Text;
    }

    #endregion

    #region Public Methods

    public string text { get { return m_Text; } }

    #endregion
}
