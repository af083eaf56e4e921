using System.Web;
using System.Web.UI;
using Constants.SharedPath;

namespace FT
{
    /// <summary>The base class of the product's pages.</summary>
    public class BasePage : Page
    {
        /// <summary>The folder of the site's scripts, as the browser asks for it.</summary>
        public static string JSFolder
        {
            get { return VirtualPathUtility.ToAbsolute(SiteFolders.JS); }
        }

        /// <summary>The page directive's attribute, which Mono's Control does not have.</summary>
        public new ValidateRequestMode ValidateRequestMode { get; set; }
    }

    /// <summary>A signed-in user of the product.</summary>
    public class User
    {
        public string UserId { get; set; }
        public string GroupId { get; set; }
        public string UserCode { get; set; }
    }

    public static class SessionManager
    {
        /// <summary>The user that the product's sign-in keeps in the session, or null.</summary>
        public static User GetLoggedinUser
        {
            get { return HttpContext.Current.Session["LoggedinUser"] as User; }
        }
    }
}

namespace Constants.SharedPath
{
    /// <summary>The site's shared folders.</summary>
    public static class SiteFolders
    {
        public const string JS = "~/JS/";
        public const string CSS = "~/CSS/";
    }
}
