// テストから CMultiPicture の PictureList などの internal を使う
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
