namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// A filter question of a report (table ReportQuestions): the parameter it fills, the prompt,
    /// the field type of the answer and the operator it is compared with.
    /// </summary>
    public class CLS_ReportQuestionInfo
    {
        #region Propiedades
        public int Id { get; set; }
        public int ReportId { get; set; }
        public string FilterName { get; set; }
        public string FilterPrompt { get; set; }
        public string FieldType { get; set; }
        public string CompareOperator { get; set; }
        public bool Obligatorio { get; set; }
        #endregion
    }
}
