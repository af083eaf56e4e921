using System.Web.UI.WebControls;

namespace FTWebControl
{
    /// <summary>The product's label.</summary>
    public class FTWebLabel : Label
    {
    }

    /// <summary>The product's button.</summary>
    public class FTWebButton : Button
    {
    }
}
