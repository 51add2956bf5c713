/*
 * Declares the company, promotion type and layout enums, plus a struct describing one
 * cross-promotion: its game, type, resources and store link.
 */
namespace Percent
{
    public enum Company
    {
        Percent,
        BELDAVO
    }
    public enum PromotionType
    {
        IMAGE,
        SLIDE,
        VIDEO,
        PLAYABLE,
        BADGE,
    }

    public enum Mode
    {
        VERTICAL,
        HORIZONTAL
    }

    public struct CrossPromotionData
    {
        internal int gameId;
        internal PromotionType type;
        /// <summary>
        /// An array, so one promotion can hold several resource URLs.
        /// </summary>
        internal string[] resourceUrl;
        internal string storeUrl;
        internal int rId;
    }
}
