/*
 * Declares the COM dispatch contract through which a CAD host drives the globe and imagery
 * component, plus three enums whose explicit values callers can pass as plain integers. Every
 * member carries a fixed DispId, so late-bound automation callers bind by those numbers rather
 * than by member order. Windows arrive as Int32 handles, host lists and coordinate sets arrive as
 * object (a VARIANT), and results come back as strings, ints or double arrays. Several members
 * form families tied together by their parameters, such as an init call that takes a grid size
 * followed by add and find calls that take i, j indices.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;


namespace ZALBEZO
{
    /// <summary>
    /// Explicit values keep the pane numbers fixed for any caller that stores or passes them as
    /// integers.
    /// </summary>
    public enum _EvaluationDialogPane
    {
        EvaluationInfo = 0,
        EnterLicense = 1
    }

    /// <summary>
    /// The numbers are explicit so that inserting or reordering members cannot shift them, which
    /// matters because CE_SetProviderImageMode takes its provider as a plain Int32.
    /// </summary>
    public enum ServiceProvider
    {
        Google=0,
        Bing=1,
        Yahoo=2,
        Ovi=3
    }

    /// <summary>
    /// Fixed for the same reason as ServiceProvider; CE_SetProviderImageMode takes the mode as an
    /// Int32 too.
    /// </summary>
    public enum ImageMode
    {
        Satellite=0, 
        Map=1, 
        Hybrid=2
    }


    /// <summary>
    /// The Guid fixes the interface identity that COM clients bind to; changing it, or any DispId
    /// below, breaks callers built against the old values.
    /// </summary>
    [Guid("FB745886-4ABB-4A3C-BA1F-7BF32186CA63")]
    [Description("GE class interface")]
    public interface IManagedInterface
    {
        #region Methods
        /// <summary>
        /// DispId 0 is the COM default member, so a late-bound caller that asks for the object's
        /// value reads this string.
        /// </summary>
        [DispId(0)]
        string ToString { get; }

        [DispId(1)]
        void CE_ShowGE();

        /// <summary>
        /// Hwnd is a window handle narrowed to 32 bits, and the int return crosses COM as a plain
        /// automation integer rather than a bool.
        /// </summary>
        [DispId(2)]
        int CE_SetViewUTM(double xUTM, double yUTM, double wView, double hView, Int32 waitSeconds,Int32 displayMessage, Int32 Hwnd);

        /// <summary>
        /// Same shape as CE_SetViewUTM, but the centre and extent are given in latitude, longitude
        /// and degrees instead of UTM values.
        /// </summary>
        [DispId(3)]
        int CE_SetView(double latitude, double longitude, double degwView, double deghView, Int32 
            waitSeconds,Int32 displayMessage, Int32 Hwnd);

        /// <summary>
        /// The datum is an Int32 code of the same type that CE_SelectGEPlacemark receives.
        /// </summary>
        [DispId(4)]
        void CE_DefineUTM(Int32 datum);

        [DispId(5)]
        void CE_CloseUTM();

        [DispId(6)]
        void CE_CloseWGS84();

        [DispId(7)]
        double CE_GetUTMGroundAltitude(double xUTM, double yUTM);

        /// <summary>
        /// Returns the converted position as one string, so the caller has to parse it.
        /// </summary>
        [DispId(8)]
        string CE_UTMtoWGS84(double xUTM, double yUTM);

        [DispId(9)]
        void CE_NewKmlGEDoc(string docName);

        /// <summary>
        /// Each colour channel, alpha included, is a separate integer, so the host passes four
        /// numbers instead of a packed colour.
        /// </summary>
        [DispId(10)]
        void CE_AddNewKmlGEStyle(string styleName, Int32 linR, Int32 linG, Int32 linB, int linA, double widthPixels);

        [DispId(11)]
        void CE_AddNewKmlPolygonGEStyle(string styleName, Int32 linR, Int32 linG, Int32 linB, int linA, double widthPixels, Int32 polR, Int32 polG, Int32 polB, int polA, Int32 fillPolygon, Int32 outlinePolygon);

        [DispId(12)]
        void CE_AddNewKmlPointGEStyle(string styleName, Int32 pointR, Int32 pointG, Int32 pointB, int pointA, double scale, Int32 pointTagR, Int32 pointTagG, Int32 pointTagB, Int32 pointTag, double scaleTag, string iconLink);

        /// <summary>
        /// coordinates is object so the host can pass its array as a VARIANT; styleName takes the
        /// same kind of name string that the CE_AddNewKml style calls receive.
        /// </summary>
        [DispId(13)]
        void CE_DrawKmlLineGE(object coordinates, string polygonName, string styleName);

        [DispId(14)]
        void CE_DrawKmlPolygonGE(object coordinates, string polygonName, string styleName);

        [DispId(15)]
        void CE_WriteKmlFile(string fileName);

        [DispId(16)]        
        void CE_SetKmlView(double xUTM, double yUTM, double wView, double hView);

        [DispId(17)]
        void CE_StartGEApp(string kmlFileName);

        /// <summary>
        /// Every option is an Int32 flag rather than a bool, and the whole selection comes back as
        /// one string.
        /// </summary>
        [DispId(18)]
        string CE_SelectGEPlacemark(string kmlFile, string frmTitle, Int32 Poly, Int32 OpenPoly, Int32 ReadPoint, Int32 CalcPolyElevations, Int32 CalcPMElevations, Int32 ElevationZero, Int32 datum,Int32 intHwnd);

        [DispId(19)]
        string CE_GetDefaultGEKmlFileName();

        [DispId(20)]
        void CE_InitKmlDoc(string docName, string description);

        [DispId(21)]
        string CE_ImportObjectsFromGEOptions(object lstLayers, object lstTextStyles, string currentLayer, string currentStyle, int Hwnd);
        
        [DispId(22)]
        string CE_ExportObjectsToGEOptions(int Hwnd);

        [DispId(23)]
        int CE_InitGE(Int32 intHwnd);

        [DispId(24)]
        void CE_DrawKmlPointGE(object coordinates, string pointName, string pointDescription, string styleName);

        [DispId(25)]
        string CE_ImportPolygonMeshFromGEOptions(Int32 intHwnd, int checkLicense);

        [DispId(26)]
        double CE_GEtUTMViewGroundAltitude(double xUTM, double yUTM);

        /// <summary>
        /// The double[] result crosses COM as an array of doubles; convertToGrayScale is an integer
        /// switch, not a bool.
        /// </summary>
        [DispId(27)]
        double[] CE_SaveDisplayedImage(string fileName, Int32 convertToGrayScale, string imageFormat);

        [DispId(28)]
        string CE_ImportImageFromGEOptions(int intHwnd);

        [DispId(29)]
        void CE_SetTerrainLayerVisibility(int visible);

        [DispId(30)]
        void CE_DrawKmlImageGE(string imageFileName, string imageName, string description, double latNorth, double latSouth, double longEast, double longWest, int alfa, double rotation);

        [DispId(31)]
        void CE_TakeScreenShot(int xminScreen, int yminScreen, int xmaxScreen, int ymaxScreen, int BackColorR, int BackColorG, int BackColorB, int newBackColorR, int newBackColorG, int newBackColorB, int makeBackGTransparent, int colorConv, int makeBackGWhite, string imageFormat, string fileName);

        [DispId(32)]
        string CE_ExportImageToGEOptions(int intHwnd);

        [DispId(33)]
        int CE_Confirm(string message,Int32 intHwnd);

        [DispId(34)]
        string CE_DrawProfileOptions(object lstLayers, object lstTextStyles, string currentLayer, string currentStyle, int intHwnd);

        [DispId(35)]
        string CE_DrawSectionOptions(object lstLayers, object lstTextStyles, string currentLayer, string currentStyle, int intHwnd);

        [DispId(36)]
        string CE_ContourLinesOptions(object lstLayers, object lstTextStyles, string currentLayer, string currentStyle, Int32 intHwnd);

        [DispId(37)]
        string CE_ContourLabelsOptions(object lstLayers, object lstTextStyles, string currentLayer, string currentStyle);

        [DispId(38)]
        string CE_SlopeAnalysisOptions(object lstLayers, object lstTextStyles, string currentLayer, string currentStyle, int intHwnd);

        [DispId(39)]
        void CE_DeInitGE();

        [DispId(40)]
        string CE_SelectPlacemarkBlock(Int32 intHwnd);

        [DispId(41)]
        string CE_AnnotateSectionOptions(object lstLayers, object lstTextStyles, string currentLayer, string currentStyle,int unitsfeet,int intHwnd);

        [DispId(42)]
        string CE_AnnotateProfileOptions(object lstLayers, object lstTextStyles, string currentLayer, string currentStyle, int unitsfeet, int intHwnd);

        /// <summary>
        /// The only bool return here; COM interop marshals it to automation callers as a
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(43)]
        bool CE_CheckGEPluginDLLVersion();

        [DispId(44)]
        void CE_DisplayHelpContents();

        [DispId(45)]
        void CE_GoToWebPage(string URL);

        [DispId(46)]
        void CE_ContactSupport(string cadVersion,int intHwnd);

        [DispId(47)]
        void CE_RequestNewFeature(string cadVersion, Int32 intHwnd);

        [DispId(48)]
        void CE_About();

        [DispId(49)]
        void CE_LicenseManager(int Hwnd);

        [DispId(50)]
        int CE_IsEvaluationDemo();

        [DispId(51)]
        void CE_CheckForWebMessage(int intHwnd);

        #endregion

        #region Properties
        /// <summary>
        /// Write-only: callers can set it, but the interface offers no getter.
        /// </summary>
        [DispId(52)]
        int CE_ShowEvalForm { set; }

        [DispId(53)]
        string CE_Key64To32(string key);

        [DispId(54)]
        string CE_Key32To64(string key);

        [DispId(55)]
        void CE_InitCE();

        [DispId(56)]
        int CE_IsNetWorkAvailable();

        [DispId(57)]
        string CE_GetTranslatedMessage(int messageID, string defaulString);

        [DispId(58)]
        string CE_GetLang();

        [DispId(59)]
        double[] CE_PMinMaxUTMCoords(double xMinUTM, double yMinUTM, double xMaxUTM, double yMaxUTM);
     
        [DispId(60)]
        string CE_FormatNumber(double number, string format, int totalLength);

        [DispId(61)]
        double[] CE_ReadWorldFile(string wFileName);

        [DispId(62)]
        string[] CE_SelectFilenames(string title, string filter, int multiSelect);

        [DispId(63)]
        string CE_InsertGeoreferencedImage(string dwgFilePath, int intHwnd);
      
        [DispId(64)]
        string CE_AbsolutePathFromRelPath(string relPath, string refPath);

        [DispId(65)]
        string CE_RelativePathFromAbsPath(string absPath, string refPath);

        [DispId(66)]
        int CE_SetGeoRefDWGFrm(int intHwnd);

        /// <summary>
        /// coords arrives as a VARIANT, and colorIndex is an integer index, not an RGB triple.
        /// </summary>
        [DispId(67)]
        int CE_AddGeoRefDWGPol(Int32 colorIndex, object coords);

        [DispId(68)]
        int CE_GeoRefDWGPolInsPt(double x, double y);

        [DispId(69)]
        int CE_ShowGeoRefDWGfrm();

        [DispId(70)]
        double[] CE_GetGeoRefDWGparams();

        [DispId(71)]
        int CE_SetGeoRefDWGScale(double scale);

        [DispId(72)]
        int CE_SetEditGeoparamsFrmParams(object vals);

        [DispId(73)]
        int CE_SetGeoRefParams(object objGeoparams);

        /// <summary>
        /// Returns the converted point as a double array, the same shape that CE_UTMtoDWG returns.
        /// </summary>
        [DispId(74)]
        double[] CE_DWGtoUTM(double xUTM, double yUTM);

        [DispId(75)]
        double[] CE_UTMtoDWG(double xUTM, double yUTM);

        [DispId(76)]
        double[] CE_GetEditGeoparamsFrmParams();
                
        [DispId(77)]
        void CE_SetEditGeoparamsFrm();

        [DispId(78)]
        int CE_ShowGeoRefObjs(object lstGeoparams, Int32 zoomToPolygon);

        [DispId(79)]
        string CE_ShowGeoRefPtsFrm(Int32 intHwnd);

        [DispId(80)]
        int CE_SetGeoRefPtsFrmVisible();

        [DispId(81)]
        int CE_CloseGeoRefPtsFrm();

        [DispId(82)]
        int CE_SetFirstPtCoords(double x, double y);

        [DispId(83)]
        int CE_SetSecondPtCoords(double x, double y);

        [DispId(84)]
        double[] CE_ShowGeoRefObjsFrm(Int32 intHwnd);

        [DispId(85)]
        double[] CE_ShowGeoRefCoordFrm(Int32 intHwnd);

        [DispId(86)]
        double[] CE_ShowEditGeoparamsFrm(Int32 intHwnd);

        [DispId(87)]
        int CE_LoadGeoRefDWGFrm();
  
        [DispId(88)]
        double[] CE_GetPolygonImage(int zoomLevel, string fileName, int convertToGrayScale, string imageFormat, double marginPercent);

        [DispId(89)]
        int CE_CloseGeoRefDWGFrm();

        /// <summary>
        /// Takes provider and mode as Int32, so a caller passes the enum values as integers; for
        /// example, Bing with Hybrid is 1 and 2.
        /// </summary>
        [DispId(90)]
        Int32 CE_SetProviderImageMode(Int32 serviceProvider, Int32 imageMode);

        [DispId(91)]
        string CE_GrabGeoImage(Int32 intHwnd);

        [DispId(92)]
        int CE_CheckLicense(int feature,int intHwnd);

        /// <summary>
        /// Works with CE_AddPtArray and CE_FindPtInArray, which take the i, j indices of a cell
        /// within the nrows by ncols grid given here; a 3 by 4 grid has i from 0 to 2 and j from 0
        /// to 3 if the indices are zero-based.
        /// </summary>
        [DispId(93)]
        void CE_InitPtArray(int nrows, int ncols);

        [DispId(94)]
        Int32 CE_AddPtArray(double x, double y, double z, int i, int j);

        [DispId(95)]
        double[] CE_FindPtInArray(int i, int j);

        [DispId(96)]
        void CE_InitLineHArray(int nrows, int ncols);

        /// <summary>
        /// A horizontal line is stored as two 3D points, (x, y, z) and (x1, y1, z1), under one i, j
        /// cell; CE_LineHExistsInArray lets a caller test that cell before reading it with
        /// CE_FindLineHInArray.
        /// </summary>
        [DispId(97)]
        Int32 CE_AddLineHInArray(double x, double y, double z, double x1,double y1, double z1, int i, int j);

        [DispId(98)]
        Int32 CE_LineHExistsInArray(int i, int j);

        [DispId(99)]
        double[] CE_FindLineHInArray(int i, int j);

        [DispId(100)]
        void CE_InitLineVArray(int nrows, int ncols);

        /// <summary>
        /// Mirrors CE_AddLineHInArray for the vertical grid set up by CE_InitLineVArray, with the
        /// same two-point layout and i, j addressing.
        /// </summary>
        [DispId(101)]
        Int32 CE_AddLineVInArray(double x, double y, double z, double x1, double y1, double z1, int i, int j);

        [DispId(102)]
        Int32 CE_LineVExistsInArray(int i, int j);

        [DispId(103)]
        double[] CE_FindLineVInArray(int i, int j);

        [DispId(104)]
        Int32 CE_SetMeshClosedPolylineSelected();

        [DispId(105)]
        Int32 CE_SetMeshOpenPolylineSelected();

        [DispId(106)]
        Int32 CE_SetMeshRotation(double rotation);

        [DispId(107)]
        Int32 CE_SetMeshOriginPt(double x, double y);

        /// <summary>
        /// Returns the parameters as a double array, while CE_SaveGeoparamsToFile takes them back
        /// as a VARIANT object, so the two calls pass data in different COM shapes.
        /// </summary>
        [DispId(108)]
        double[] CE_LoadGeoparamsFromFile();

        [DispId(109)]
        void CE_SaveGeoparamsToFile(object objgeoparams);

        #endregion

    }


}
