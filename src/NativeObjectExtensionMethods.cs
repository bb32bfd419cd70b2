/*
 * Extension helpers for uint arrays: an element-by-element equality test and a space-separated
 * text form, both of which treat null and empty arrays alike.
 */
namespace torneTec.TargetLink.RteCodeGenerator
{
   internal static class NativeObjectExtensionMethods
   {
      #region internal methods
      /// <summary>
      /// Null and empty count as the same value, so null equals an empty array. Otherwise the
      /// lengths must agree and then each element must match at the same position.
      /// </summary>
      internal static bool IsEqual(this uint[] values, uint[] valuesToCompare)
      {
         if ((values == null) || (values.Length == 0))
         {
            if ((valuesToCompare == null) || (valuesToCompare.Length == 0))
            {
               return true;
            }
            return false;
         }

         if ((valuesToCompare == null) || (valuesToCompare.Length == 0))
         {
            return false;
         }

         if (values.Length != valuesToCompare.Length)
         {
            return false;
         }

         for (int valueIndex = 0; valueIndex < values.Length; valueIndex++)
         {
            if (values[valueIndex] != valuesToCompare[valueIndex])
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// Returns "&lt;n.a.&gt;" for null or empty input. Otherwise the values are joined by single
      /// spaces with the trailing space trimmed, so {1, 20, 3} gives "1 20 3".
      /// </summary>
      internal static string ToText(this uint[] values)
      {
         if ((values == null) || (values.Length == 0))
         {
            return "<n.a.>";
         }

         var rs = string.Empty;
         foreach (var value in values)
         {
            rs = rs + value.ToString() + " ";
         }
         return rs.Trim();
      }
      #endregion
   }
}
