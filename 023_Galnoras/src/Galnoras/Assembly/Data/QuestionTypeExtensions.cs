namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Extension to check question type as multiple choice
    /// </summary>
    public static class QuestionTypeExtensions
    {
        /// <summary>
        /// Checks if question is a multiple choice question
        /// </summary>
        /// <param name="qtype">Question type</param>
        /// <returns></returns>
        public static bool IsMultipleChoice(this QuestionType qtype)
        {
            // Only these two values count; every other QuestionType returns false, including any
            // value added later.
            return qtype == QuestionType.MultipleChoiceMultipleAnswers || qtype == QuestionType.MultipleChoiceSingleAnswer;
        }
    }
}
