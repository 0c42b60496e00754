/*
 * Gives the text shown for a localization key.
 */
namespace AI.Localization
{
    public interface ILocalization
    {
        string GetText(string key);
    }
}
