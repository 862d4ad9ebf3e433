// テストから CWallPaper の internal を使う
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
