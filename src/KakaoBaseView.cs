/// <summary>
/// Subclasses pass their view type to the constructor and implement Render.
/// </summary>
public abstract class KakaoBaseView
{
    public KakaoViewType type;

    /// <summary>
    /// Needs to be override when extend this class
    /// </summary>
    public abstract void Render();

    public KakaoBaseView( KakaoViewType _type )
    {
        type = _type;
    }

    protected static readonly int buttonHeight = 80;

    /// <summary>
    /// displays the error code and message in an alert
    /// </summary>
    /// <param name="code">Error code.</param>
    /// <param name="message">Error message.</param>
    protected void showAlertErrorMessage( string code, string message )
    {
        string title = string.Empty;

        if ( code != null )
        {
            title = title + "Error Code : " + code;
        }

        if ( message != null )
        {
            // Added even when code is null, so a message-only alert starts with an empty line.
            title += "\n";
            title = title + "Error Message : " + message;
        }

        KakaoNativeExtension.Instance.ShowAlertMessage( title );
    }
}
