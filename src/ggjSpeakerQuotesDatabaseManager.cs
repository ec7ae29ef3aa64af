using UnityEngine;

/// <summary>
/// Holds the scene's commentator quotes and picks one at random.
/// </summary>
public class ggjSpeakerQuotesDatabaseManager : ggjMainBehaviour<ggjSpeakerQuotesDatabaseManager>
{
    #region Member Variables

    [SerializeField]
    private ggjSpeakerQuote[] m_Quotes = new ggjSpeakerQuote[0];

    #endregion

    #region Public Methods

    /// <summary>
    /// A random quote from the manager in play, or null where there is no manager or no quote.
    /// </summary>
    public static ggjSpeakerQuote GetRandomQuoteMain()
    {
        if (s_Main == null || s_Main.m_Quotes.Length == 0)
        {
            return null;
        }
        return s_Main.m_Quotes[Random.Range(0, s_Main.m_Quotes.Length)];
    }

    #endregion
}
