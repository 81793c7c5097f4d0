using System;

namespace SolvoRio.Library
{
    public static class GlobalParameter
    {
        /// <summary>
        /// The blank date of an empty record, as Init_FieldName sets it.
        /// </summary>
        public static readonly DateTime DefaultDate = new DateTime(1900, 1, 1);
    }
}
