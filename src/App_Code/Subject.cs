/// <summary>
/// One row of table subject.
/// </summary>
public class Subject
{
    /// <summary>
    /// Each field holds the column of table subject with the same name.
    /// </summary>
    public string subject_id;
    public string subject_name;
    public string subject_info;
}
