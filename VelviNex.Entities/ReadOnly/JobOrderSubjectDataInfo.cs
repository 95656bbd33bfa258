namespace VelviNex.Entities.ReadOnly
{
    /// <summary>
    /// A subject of a job together with the sequence of the order that points at it.
    /// </summary>
    public class JobOrderSubjectDataInfo : SubjectData
    {
        public int Sequence { get; set; }
    }
}
