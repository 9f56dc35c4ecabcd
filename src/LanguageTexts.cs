/// <summary>
/// A plain holder for six named display strings, with no loading logic of its own.
/// </summary>
public class LanguageTexts{
    public string Score;
    public string Continue;
    public string Skip;
    public string BestScore;
    public string Level;
    public string Bonus;
    
}
