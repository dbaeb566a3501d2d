/*
 * A user control that holds a settable format override string, null until assigned.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using mojoPortal.Business;
namespace mojoPortal.Web.UI;

public class WelcomeMessage : UserControl
{
	/// <summary>
	/// OverrideFormat reads and writes this value directly, unchecked.
	/// </summary>
	private string overrideFormat = null;

	public string OverrideFormat
	{
		get { return overrideFormat; }
		set { overrideFormat = value; }
	}
}
