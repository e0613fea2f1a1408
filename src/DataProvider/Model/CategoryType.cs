/*
 * Names the three kinds of mailbox content a migration handles.
 */
namespace PrinoVex.Web.DataProvider.Model
{
    public enum CategoryType
    {
        Email,
        Calendar,
        Contact
    }
}
