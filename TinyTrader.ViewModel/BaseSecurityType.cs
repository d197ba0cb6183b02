/*
 * Wraps each FinancialSecurityType enum value in an object whose ToString gives the value's
 * trimmed text. It also keeps one shared static list holding one wrapper per enum member. The
 * constructor is private, so code outside the class gets instances only from that list.
 */
using TALRETRA.Utilities;
using TALRETRA.YahooHelper.Finance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TinyTrader.ViewModel
{
    public class BaseSecurityType
    {
        private static List<BaseSecurityType> _availableSecurityTypes;

        private BaseSecurityType(FinancialSecurityType securityType)
        {
            this.SecurityType = securityType;
        }

        public FinancialSecurityType SecurityType { get; set; }

        public override string ToString()
        {
            return this.SecurityType.ToTrimmedString();
        }

        /* Static methods and properties */

        public static List<BaseSecurityType> AvailableSecurityTypes
        {
            get
            {
                // The list is built on the first read and the same instance is returned
                // afterwards, so any change to it is seen by every caller.
                return _availableSecurityTypes ??
                       (_availableSecurityTypes = Enum.GetValues(typeof (FinancialSecurityType))
                                    .Cast<FinancialSecurityType>()
                                    .Select(securityType => new BaseSecurityType(securityType))
                                    .ToList());
            }
        }
    }
}
