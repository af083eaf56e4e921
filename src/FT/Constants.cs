namespace FT.Constant
{
    public static class Constants
    {
        /// <summary>Which notices are listed by their action on reject; NONE is the action 0 stored with a notice.</summary>
        public enum AddendumNotice_ActionOnRejectType
        {
            not_defined = -1,
            NONE = 0
        }

        /// <summary>The product a notice's status comes from.</summary>
        public enum AddendumNoticeProducts
        {
            WEBADMIN = 0,
            MOBILE = 1
        }
    }
}
