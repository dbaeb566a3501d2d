/*
 * Three named states numbered from one: Pending 1, Accepted 2, Rejected 3.
 */
namespace com.Bliss.Infrastructure
{
    public enum Invitaion
    {
        Pending = 1,
        Accepted,
        Rejected
    }
}
