/*
 * Static helpers: each GetCurrentSiteUser call builds a new SiteUser, and GetCurrentPageUrl
 * returns an empty string.
 */
namespace mojoPortal.Web;

public class SiteUtils : System.Web.UI.UserControl
{
	public static mojoPortal.Business.SiteUser GetCurrentSiteUser()
	{
		mojoPortal.Business.SiteUser user = new mojoPortal.Business.SiteUser();
		return user;
	}

	public static string GetCurrentPageUrl()
	{
		return "";
	}
}
