/*
 * Represents an answer telegram that points back to an earlier telegram by number and carries a
 * code plus free data. The first constructor builds one for sending. The second parses received
 * text after the base class has split off the body, reading N, then the code, then the rest.
 * PrepareDataBody writes the three fields back out as body text.
 */
namespace KissNetData.Answer
{
    public class KissNetAnswerTelegram : KissNetTelegram
    {
        public const string Prefix = "Z";

        private int _answerTelegramNumber;
        private string _answerCode;
        private string _answerData;

        public KissNetAnswerTelegram(string addressFrom, string addressTo, int answerTelegramNumber) : base(
            addressFrom, addressTo)
        {
            Type = Enums.TelegramType.Answer;
            AnswerTelegramNumber = answerTelegramNumber;
        }

        public KissNetAnswerTelegram(string data) : base(data)
        {
            try
            {
                var s = DataBody;
                if (IsNextParam("N", s))
                {
                    // N is read only when the body starts with an N parameter. A missing or
                    // non-numeric N leaves the number at 0.
                    int.TryParse(GetNextParam("N", ref s), out _answerTelegramNumber);
                }

                // The code is the text read up to the next bar. Whatever GetNextValue leaves in s
                // afterwards becomes the answer data.
                AnswerCode = GetNextValue(ref s, "|");
                AnswerData = s;
            }
            catch (KissNetException)
            {
                // Errors already raised as KissNetException pass through unchanged; only other
                // exceptions are wrapped below.
                throw;
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetAnswer", e);
            }
        }

        public int AnswerTelegramNumber
        {
            get { return _answerTelegramNumber; }
            set { _answerTelegramNumber = value; }
        }

        public string AnswerCode
        {
            get { return _answerCode; }
            set { _answerCode = value; }
        }

        public string AnswerData
        {
            get { return _answerData; }
            set { _answerData = value; }
        }

        public override void PrepareDataBody()
        {
            // Writes "|N=<number>|", then the code and data with no separator between them. For
            // example, number 7, code "OK" and data "x" give "|N=7|OKx".
            DataBody = "|N=" + AnswerTelegramNumber + "|" + AnswerCode + AnswerData;
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                result += "AnwerTelegramNumber=" + AnswerTelegramNumber + ", ";
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Answer"; }
        }
    }
}
