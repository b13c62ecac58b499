/*
 * Success answer telegram that mirrors the error answer: AnswerCode "OK" with an optional numeric
 * code (C) and text (T) kept in AnswerData. Unlike the error answer, the sending constructor sets
 * no code. Code therefore stays -1 and is left out unless it is assigned before PrepareDataBody
 * runs.
 */
using System;

namespace KissNetData.Answer
{
    /// <summary>
    /// Úspěšně přijatá zpráva
    /// </summary>
    public class KissNetAnswerOk : KissNetAnswerTelegram
    {
        public const string Prefix = "OK";
        public const string PrefixCode = "C";
        public const string PrefixText = "T";

        //*** Promenne
        private int _code = -1;                     // Číselné vyjádření kódu
        private string _text;                       // Text odpovědi

        //*** Konstruktory a destruktory
        public KissNetAnswerOk(string addressFrom, string addressTo, int answerTelegramNumber) : base(addressFrom, addressTo, answerTelegramNumber)
        {
            AnswerCode = Prefix;
        }

        public KissNetAnswerOk(string data) : base(data)
        {
            try
            {
                string txt = AnswerData;

                if (IsNextParam(PrefixCode, txt))
                {
                    // A non-numeric value makes TryParse set _code to 0. A missing C keeps the -1
                    // default.
                    int.TryParse(GetNextParam(PrefixCode, ref txt, true), out _code);
                }

                if (IsNextParam(PrefixText, txt))
                {
                    _text = GetNextParam(PrefixText, ref txt, true);
                }
            }
            catch (Exception ex)
            {
                // Parsing failures are wrapped in KissNetException, with the original exception as
                // the inner exception.
                throw new KissNetException("Unable to create KissNetAnswerOk", ex);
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

            // Example: Code 0 and Text "Done" give "|C=0|T=Done". Negative codes and null or empty
            // text are skipped.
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
                // Code is listed even when it is -1, so the log shows that it was never set.
                txt += $"Code={Code}, ";

                if(!string.IsNullOrEmpty(Text))
                    txt += $"Text={Text}, ";

                return txt;
            }
        }

        public override string TypeAsString { get { return "Answer OK"; } }

        #endregion
    }
}
