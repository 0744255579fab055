/*
 * BrokenRule pairs a property name with the text shown to the user, and BrokenRulesCollection is a
 * plain list of them that Validate fills.
 */
using System.Collections.Generic;

namespace Selvinix.Systems.Validation
{
    public class BrokenRule
    {
        public BrokenRule(string property, string description)
        {
            mProperty = property;
            mDescription = description;
        }

        public string mProperty { get; set; }
        public string mDescription { get; set; }
    }

    public class BrokenRulesCollection : List<BrokenRule>
    {
    }
}
