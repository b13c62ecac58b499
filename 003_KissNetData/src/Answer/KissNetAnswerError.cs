/*
 * Error answer telegram that carries an optional numeric error code and optional text in
 * AnswerData as "|C=code|T=text". The sending constructors set AnswerCode to "ERR" and take the
 * code from an ErrorCodes value. The string constructor lets the base class split the raw data,
 * then reads C and T back out of AnswerData. A code of -1 means no code.
 */
using static KissNetData.Enums;
using System;

namespace KissNetData.Answer
{
    /// <summary>
    /// Odpověď s chybou
    /// </summary>
    public class KissNetAnswerError : KissNetAnswerTelegram
    {
        public const string Prefix = "ERR";
        public const string PrefixCode = "C";
        public const string PrefixText = "T";

        //*** Promenne
        private int _code = -1;                     // Číselné vyjádření chybného kódu
        private string _text;                       // Text chyby

        //*** Konstruktory a destruktory
        public KissNetAnswerError(string addressFrom, string addressTo, int answerTelegramNumber, ErrorCodes code) : base(addressFrom, addressTo, answerTelegramNumber)
        {
            AnswerCode = Prefix;
            // The code is stored as its integer value, so PrepareDataBody writes it only when that
            // value is zero or more.
            Code = (int)code;
        }

        /// <summary>
        /// Chains to the code-only constructor, so AnswerCode and Code are set before Text.
        /// </summary>
        public KissNetAnswerError(string addressFrom, string addressTo, int answerTelegramNumber, ErrorCodes code, string text) : this(addressFrom, addressTo, answerTelegramNumber, code)
        {
            Text = text;
        }

        public KissNetAnswerError(string data) : base(data)
        {
            try
            {
                string txt = AnswerData;

                if (IsNextParam(PrefixCode, txt))
                {
                    // txt is passed by reference so the call can move past the code before the
                    // text check. If the value is not a number, TryParse sets _code to 0, not -1.
                    int.TryParse(GetNextParam(PrefixCode, ref txt, true), out _code);
                }

                if (IsNextParam(PrefixText, txt))
                {
                    _text = GetNextParam(PrefixText, ref txt, true);
                }
            }
            catch (Exception ex)
            {
                // Any parsing failure is rethrown as KissNetException, with the original exception
                // kept as the inner exception.
                throw new KissNetException("Unable to create KissNetAnswerError", ex);
            }
        }

        //*** Vlastnosti
        #region " Vlastnosti "
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        #endregion

        //*** Metody

        #region " Podpurne tridni metody"

        public override void PrepareDataBody()
        {
            AnswerData = string.Empty;
            // Example: Code 12 and Text "Timeout" give "|C=12|T=Timeout". Code -1 with null Text
            // gives an empty body before the base call.
            if (Code >= 0)
                AnswerData += $"|{PrefixCode}={Code}";
            if (!string.IsNullOrEmpty(Text))
                AnswerData += $"|{PrefixText}={Text}";

            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                string txt = base.ParamsAsString;
                // Code is always listed, even when it is -1, unlike in PrepareDataBody.
                txt += $"Code={Code}, ";
                if(!string.IsNullOrEmpty(Text))
                    txt += $"Text={Text}, ";
                return txt;
            }
        }

        public override string TypeAsString { get { return "Answer Error"; } }


        #endregion


    }
}
