static class TmpExt { public static string serializeGraph(this Main m) => "<graph/>"; public static string exportSVG(this Main m, string n) => n; }
