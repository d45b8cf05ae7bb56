/*
 * Parses text typed into an edit box as a float or an int, can check it against an inclusive
 * range, and reports any problem both through the out error string and by posting it to
 * ErrorMessageBox. Both methods follow the same path: they look up the resource strings first, run
 * the parse and range check inside one try, and copy the value into the out result only on
 * success, so a failed call leaves result at zero.
 */
using System;
using System.Text;
using System.Globalization;

namespace Talrelor.ACQUITY
{
    public class EditBoxValidation
	{
        /*! Methods for checking if the user-inputted values are valid or in a valid range, etc.
         *  Invokes the ErrorMessageBox to do error handling.
         */

        // ***************VALIDATION************* //
        public static bool ValidationFloat(string text, float min, float max, bool enforceRange, out float result, out string error)
        {
            string Invalid = Resources.GetString("EditValid_Invalid");
            string OutOfRange = Resources.GetString("EditValid_OutOfRange");
            bool retval = true;
            result = 0.0F;
            error = "";
            float Value = 0.0F;

            try
            {
                // Parsing uses the invariant culture, so a dot is the decimal separator whatever
                // the device locale.
                Value = Convert.ToSingle(text, NumberFormatInfo.InvariantInfo);
                if (enforceRange)
                {
                    // Bounds are inclusive: with min 1 and max 10, both 1 and 10 pass while 10.5
                    // fails.
                    if (Value > max || Value < min)
                    {
                        retval = false;
                        // For min 1 and max 10 the message is the out-of-range text, then "1", the
                        // DASH resource, then "10".
                        error = OutOfRange + min.ToString() + Resources.GetString("DASH") + max.ToString();
                    }
                }                
            }
            catch (OverflowException) { retval = false; error = Invalid; }
            catch (FormatException)
            { retval = false; error = Invalid; }
            catch (ArgumentNullException)
            { retval = false; error = Invalid; }


            if (retval == true)
            {
                result = Value;
            }
            else
            {
                // A failure is posted here as well as returned in error, so the caller gets the
                // message both ways.
                ErrorMessageBox.Post(error);
            }
            return retval;
        }
        public static bool ValidationInt(string text, int min, int max, bool enforceRange, out int result, out string error)
        {
            string Invalid = Resources.GetString("EditValid_Invalid");
            string OutOfRange = Resources.GetString("EditValid_OutOfRange");
            bool retval = true;
            result = 0;
            error = "";
            int Value = 0;

            try
            {
                // Unlike the float method, no format provider is passed, so the current culture's
                // number rules apply.
                Value = Convert.ToInt32(text);
                if (enforceRange)
                {
                    if (Value > max || Value < min)
                    {
                        retval = false;
                        error = OutOfRange + min.ToString() + Resources.GetString("DASH") + max.ToString();
                    }
                }
            }
            catch (OverflowException) { retval = false; error = Invalid; }
            catch (FormatException) { retval = false; error = Invalid + Resources.GetString("EditBoxValidation_IntegerInputValue"); ; }
            catch (ArgumentNullException) { retval = false; error = Invalid; }


            if (retval == true)
            {
                result = Value;
            }
            else
            {
                ErrorMessageBox.Post(error);
            }
            return retval;
        }      
    }
}
