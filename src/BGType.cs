/// <summary>
/// Background tile type; (BGType)chapter gives the chapter's own tiles.
/// </summary>
public enum BGType
{
    Box = 1,
    Stripe = 2,
    Triangle = 3,
    Splash = 4
}
