/*
 * CRC error answer: a reply that carries the AnswerCode "CRC" and the answer telegram number, with
 * no parameters of its own.
 */
namespace KissNetData.Answer
{
    /// <summary>
    /// Odpověď s chybou CRC
    /// </summary>
    public class KissNetAnswerErrorCrc : KissNetAnswerTelegram
    {
        public const string Prefix = "CRC";

        //*** Konstruktory a destruktory
        public KissNetAnswerErrorCrc(string addressFrom, string addressTo, int answerTelegramNumber) : base(addressFrom, addressTo, answerTelegramNumber)
        {
            AnswerCode = Prefix;
        }

        public KissNetAnswerErrorCrc(string data) : base(data)
        { }

        //*** Vlastnosti
        #region " Vlastnosti "
        #endregion

        //*** Metody

        #region " Podpurne tridni metody"

        public override void PrepareDataBody()
        {
            // Clears AnswerData so the base body holds no leftover parameters before it is built.
            AnswerData = string.Empty;
            base.PrepareDataBody();
        }

        public override string TypeAsString { get { return "Answer Error CRC"; } }


        #endregion



    }
}
