/*
 * Defines an exception that carries an eErrorCodes value next to its message. The message-only
 * constructor defaults the code to NO_ERROR. Origin builds a "Type.Method:line" string from
 * TargetSite and the stack trace.
 */
using System;
using System.Text.RegularExpressions;

namespace soldier
{
    public class FF7Exception : Exception
    {
        eErrorCodes m_numero;

        public eErrorCodes ErrorCode
        {
            get
            {
                return m_numero;
            } //*** GET ***//
        } //*** Proprietà Numero ***//

        public override string Message
        {
            get
            {
                return base.Message;
            } //*** GET ***//
        } //*** Proprietà Message ***//

        public string Origin
        {
            get
            {
                // The pattern matches the French-localised stack-trace wording, " dans " and
                // "ligne". When nothing matches, Groups[1].Value is empty and Origin ends with a
                // bare colon.
                Regex trouveur = new Regex(".* dans .*.cs:ligne ([0-9]+)\r\n");

                Match lblocs = trouveur.Match(StackTrace);

                // Use this only on an exception that has been thrown, because StackTrace and
                // TargetSite are filled in at throw time.
                return (TargetSite.DeclaringType.FullName + "." + TargetSite.Name + ":" + lblocs.Groups[1].Value);
            } //*** GET ***//
        } //*** Proprietà Origin ***//

        public FF7Exception(eErrorCodes pErrorCode, string pMessage)
            : base(pMessage)
        {
            this.m_numero = pErrorCode;
        } //*** Eccezione personalizzata

        public FF7Exception(string pMessage)
            : base(pMessage)
        {
            this.m_numero = eErrorCodes.NO_ERROR;
        } //*** Eccezione personalizzata
    } //*** FF7Exception ***//
}
