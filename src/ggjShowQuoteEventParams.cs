/// <summary>
/// Wraps one speaker quote so ggjGameManager can send it with the ShowQuote broadcast; the quote is
/// fixed at construction.
/// </summary>
public class ggjShowQuoteEventParams
{
    #region Member Variables

    private ggjSpeakerQuote m_Quote = null;

    #endregion

    #region Constructor

    public ggjShowQuoteEventParams(ggjSpeakerQuote i_Quote)
    {
        m_Quote = i_Quote;
    }

    #endregion

    #region Public Methods

    public ggjSpeakerQuote quote { get { return m_Quote; } }

    #endregion

}
