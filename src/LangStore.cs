using System.Collections.Generic;

/// <summary>
/// One language's text table, filled by initLang.
/// </summary>
public abstract class LangStore {
    public Dictionary<string, string> words = new Dictionary<string, string>();

    public abstract void initLang();
}
