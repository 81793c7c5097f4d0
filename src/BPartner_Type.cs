/*
 * Business partner categories with fixed codes; the default value 0 names no member.
 */
namespace SolvoRio.IXNEDEX.CDSuite
{
    public enum BPartner_Type
    {
        LocalTrader = 1,
        OverseaTrader = 2,
        ShippingAgent = 3,
        Applicant = 9
    }
}
