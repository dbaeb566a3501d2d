/*
 * A user control that holds a settable title override string, null until assigned.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using mojoPortal.Business;
namespace mojoPortal.Web.UI;

public class SiteTitle : System.Web.UI.UserControl
{
	/// <summary>
	/// OverrideTitle stores and returns this value unchanged, with no validation.
	/// </summary>
	private string overrideTitle = null;

	public string OverrideTitle
	{
		get { return overrideTitle; }
		set { overrideTitle = value; }
	}
}
