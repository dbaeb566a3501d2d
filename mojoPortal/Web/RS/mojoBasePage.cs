/*
 * Defines a page base class whose only method, SuppressPageMenu, does nothing.
 */
namespace mojoPortal.Web.RS;

public class mojoBasePage : System.Web.UI.Page
{
	public void SuppressPageMenu()
	{
	}
}
