/*
 * Builds parts of a report through GeneralDataBlock, which receives font settings, text blocks,
 * blank lines, images and page breaks in call order, so the order of calls sets the document
 * layout. The design strip writers add fixed section headings and embed geometry and load images
 * found on disk as .bmp files, optionally converting each to .png first when makePng is set.
 * CreateLegend writes one legend block for each section flag enabled on the document, and two of
 * those blocks read and filter their text from a data file. CreateBuilderSumFile lists the load
 * combinations flagged Draw in a .grf file, and CallBuildersum runs BuildSum.exe once if any
 * combination is flagged. The AddBuildersumGraphics methods then add .wmf images whose names are
 * built from the combination name and the document FileName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;



namespace PTReportGenerator
{
    public partial class ReportGenerator : System.Windows.Forms.Form
    {

        #region Functions for insert Design strip report

      /// <summary>
      /// Writes only the B.8 heading with one blank line before and after it; no deflection data or
      /// image is added here.
      /// </summary>
      private void InsertDeflection()
      {
          GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
          GeneralDataBlock.WriteBlankLine(1);
          List<string> TextLines=new List<string>();
          TextLines.Clear();
          TextLines.Add("B.8 Deflection ");
          GeneralDataBlock.WriteTextBlock(TextLines);
          TextLines.Clear();
          GeneralDataBlock.WriteBlankLine(1);
      }

      /// <summary>
      /// Writes the "MILD STEEL" label in the font-size-9 style after a blank line. No blank line
      /// follows, so whatever the caller writes next comes directly after the label.
      /// </summary>
      private void InsertRebarQuantity()
      {
          GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,9,1,0,0,0);
          GeneralDataBlock.WriteBlankLine(1);
          List<string>TextLines=new List<string>();
          
          TextLines.Clear();
          TextLines.Add("MILD STEEL");
          GeneralDataBlock.WriteTextBlock(TextLines);
          TextLines.Clear();
      }

      /// <summary>
      /// Writes the B.3 heading with one blank line before and after it, using the same font call
      /// as the other section headings.
      /// </summary>
      private void InsertMoment()
      {
          GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
          GeneralDataBlock.WriteBlankLine(1);
          List<string>TextLines=new List<string>();
          TextLines.Clear();
          TextLines.Add("B.3 Design Moment ");
          GeneralDataBlock.WriteTextBlock(TextLines);
          TextLines.Clear();
          GeneralDataBlock.WriteBlankLine(1);
      }

      /// <summary>
      /// Writes the B.4 heading with one blank line before and after it, using the same pattern as
      /// InsertMoment.
      /// </summary>
      private void InsertTendonHeight()
      {
          GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
          GeneralDataBlock.WriteBlankLine(1);
          List<string>TextLines=new List<string>();
          TextLines.Clear();
          TextLines.Add("B.4 Tendon Profile ");
          GeneralDataBlock.WriteTextBlock(TextLines);
          TextLines.Clear();
          GeneralDataBlock.WriteBlankLine(1);
      }

      /// <summary>
      /// Starts a new page, writes the Part B title with the document's SpecificTitle plus the B.1
      /// heading, then embeds the plan and elevation images if their .bmp files exist. A missing
      /// image is skipped, but the other one is still added. The method returns false if either
      /// file was missing and true only when both were found. It ends with a page break, so the
      /// next section starts on a fresh page.
      /// </summary>
      private bool InsertGeometryRenders()
      {
          GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
          List<string>SubtitleCollection=new List<string>();
          SubtitleCollection.Clear();
            GeneralDataBlock.AddPageBreak();
        // Both title lines go out in one text block, so the B.1 heading follows the Part B title
        // directly.
        SubtitleCollection.Add("B. Design Strip Report: " + GetDocument().SpecificTitle);
          SubtitleCollection.Add("B.1 Geometry");
          GeneralDataBlock.WriteTextBlock(SubtitleCollection);

          string SaveFile="GeomPlan";
          string SavePath="";
          // The path is the folder in ArgumentList[0], a backslash, the prefix in ArgumentList[1]
          // and the fixed name, with no separator between prefix and name. For example, "C:\run"
          // and "strip1_" give "C:\run\strip1_GeomPlan", and ".bmp" is added at the check.
          // ArgumentList needs at least two entries, or the indexing throws.
          SavePath=GetDocument().ArgumentList[0]+"\\"
                    +GetDocument().ArgumentList[1]
                    +SaveFile;
          // Starts true and is only ever set to false, so a single missing image makes the whole
          // call report failure.
          bool isSuccessful=true;
          SubtitleCollection.Clear();
          // Only the .bmp is checked. The subheading is written inside this branch, so a missing
          // image leaves no heading without a picture.
          if(File.Exists(SavePath+".bmp")==true)
          {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
              GeneralDataBlock.WriteBlankLine(1);
              SubtitleCollection.Add("- Plan");
              GeneralDataBlock.WriteTextBlock(SubtitleCollection);
            
              if(makePng==true)
              {
                  // Loads the BMP, saves a PNG copy beside it with the same base name, and
                  // disposes the bitmap before AddBitmap is called. A Bitmap built from a file
                  // keeps that file open until it is disposed, so disposing first releases it.
                  Bitmap myBitmap=new Bitmap(SavePath+".bmp");
                  myBitmap.Save(SavePath+".png",System.Drawing.Imaging.ImageFormat.Png);
                  myBitmap.Dispose(); //Free up the memory
                  GeneralDataBlock.AddBitmap(SavePath+".png");
              }
              else
              {
                  GeneralDataBlock.AddBitmap(SavePath+".bmp");
              }
              GeneralDataBlock.WriteBlankLine(1);
          }
          else
          {
              isSuccessful=false;
          }
          // Reuses the same variables for the elevation image. The path is rebuilt with the same
          // prefix rule as the plan image.
          SaveFile="GeomElev";
          SavePath="";
          SavePath=GetDocument().ArgumentList[0]+"\\"
                    +GetDocument().ArgumentList[1]+SaveFile;
          // Clears the shared list so that "- Plan" is not written again above the elevation
          // image.
          SubtitleCollection.Clear();
          if(File.Exists(SavePath+".bmp")==true)
          {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
              GeneralDataBlock.WriteBlankLine(1);
              SubtitleCollection.Add("- Elevation");
              GeneralDataBlock.WriteTextBlock(SubtitleCollection);
              if(makePng==true) 
              {
                  Bitmap myBitmap=new Bitmap(SavePath+".bmp");
                  myBitmap.Save(SavePath+".png",System.Drawing.Imaging.ImageFormat.Png);
                  myBitmap.Dispose();//Free up the memory
                  GeneralDataBlock.AddBitmap(SavePath+".png");
              }
              else
              {
                  GeneralDataBlock.AddBitmap(SavePath+".bmp");
              }

              GeneralDataBlock.WriteBlankLine(1);
          }
          else
          {
              isSuccessful=false;
          }

          SubtitleCollection.Clear();
          // The closing page break keeps the geometry section on pages of its own.
          GeneralDataBlock.AddPageBreak();
          return isSuccessful;
      }

      /// <summary>
      /// Writes the B.2 heading, then checks up to five load images in a fixed order: self weight,
      /// superimposed dead load, live, X and lateral. Each image that exists gets its own
      /// subheading, image and trailing blank line. isSuccessful is never changed after it is set,
      /// so a missing image does not affect the result and every call that completes returns true.
      /// No blank line is written before the heading, and the method ends with a page break.
      /// </summary>
      private bool InsertLoadRenders()
      {
          bool isSuccessful=true;
          GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
          List<string>TextLines=new List<string>();
          TextLines.Add("B.2 Applied loads");
          GeneralDataBlock.WriteTextBlock(TextLines);
          // The list is reused for every subheading. Clearing it after each block, whether the
          // block ran or was skipped, means the list holds only the next label; without this,
          // later blocks would repeat the earlier labels.
          TextLines.Clear();
          
          string SaveImage="LoadElevSW";
          // Uses the same folder-plus-prefix path rule as InsertGeometryRenders, with the
          // extension added at the check.
          string FullPath=GetDocument().ArgumentList[0]+"\\"+GetDocument().ArgumentList[1]+SaveImage;
          if(File.Exists(FullPath+".bmp")==true)
          {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
              GeneralDataBlock.WriteBlankLine(1);
              TextLines.Add("- Self Weight");
              GeneralDataBlock.WriteTextBlock(TextLines);
              

              // Converts to PNG the same way as the geometry images, disposing the bitmap so the
              // BMP is released before the PNG is referenced.
              if(makePng==true)
              {
                  Bitmap myBitmap=new Bitmap(FullPath+".bmp");
                  myBitmap.Save(FullPath+".png",System.Drawing.Imaging.ImageFormat.Png);
                  myBitmap.Dispose(); //Free up the memory
                  GeneralDataBlock.AddBitmap(FullPath+".png");
              }
              else
              {
                  GeneralDataBlock.AddBitmap(FullPath+".bmp");
              }
              GeneralDataBlock.WriteBlankLine(1);
          }
          TextLines.Clear();
          // The remaining four blocks repeat the same check, convert and embed steps. Only the
          // file suffix and the subheading change, and their order here is their order in the
          // report.
          SaveImage="LoadElevSDL";
          FullPath="";
          FullPath=GetDocument().ArgumentList[0]+"\\"+GetDocument().ArgumentList[1]+SaveImage;
          if(File.Exists(FullPath+".bmp")==true)
          {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
              GeneralDataBlock.WriteBlankLine(1);
              TextLines.Add("- Superimposed Dead Load");
              GeneralDataBlock.WriteTextBlock(TextLines);
              

              if(makePng==true)
              {
                  Bitmap myBitmap=new Bitmap(FullPath+".bmp");
                  myBitmap.Save(FullPath+".png",System.Drawing.Imaging.ImageFormat.Png);
                  myBitmap.Dispose();//Free up the memory
                  GeneralDataBlock.AddBitmap(FullPath+".png");
              }
              else
              {
                  GeneralDataBlock.AddBitmap(FullPath+".bmp");
              }
              GeneralDataBlock.WriteBlankLine(1);
          }
          TextLines.Clear();
          SaveImage="LoadElevLive";
          FullPath="";
          FullPath=GetDocument().ArgumentList[0]+"\\"+GetDocument().ArgumentList[1]+SaveImage;
          if(File.Exists(FullPath+".bmp")==true)
          {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
              GeneralDataBlock.WriteBlankLine(1);
              TextLines.Add("- Live Load");
              GeneralDataBlock.WriteTextBlock(TextLines);
              

              if(makePng==true)
              {
                  Bitmap myBitmap=new Bitmap(FullPath+".bmp");
                  myBitmap.Save(FullPath+".png",System.Drawing.Imaging.ImageFormat.Png);
                  myBitmap.Dispose();//Free up the memory
                  GeneralDataBlock.AddBitmap(FullPath+".png");
              }
              else
              {
                  GeneralDataBlock.AddBitmap(FullPath+".bmp");
              }
              GeneralDataBlock.WriteBlankLine(1);
          }
          TextLines.Clear();
          SaveImage="LoadElevX";
          FullPath="";
          FullPath=GetDocument().ArgumentList[0]+"\\"+GetDocument().ArgumentList[1]+SaveImage;
          if(File.Exists(FullPath+".bmp")==true)
          {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
              GeneralDataBlock.WriteBlankLine(1);
              TextLines.Add("- X Load");
              GeneralDataBlock.WriteTextBlock(TextLines);

              if(makePng==true)
              {
                  Bitmap myBitmap=new Bitmap(FullPath+".bmp");
                  myBitmap.Save(FullPath+".png",System.Drawing.Imaging.ImageFormat.Png);
                  myBitmap.Dispose();//Free up the memory 
                  GeneralDataBlock.AddBitmap(FullPath+".png");
              }
              else
              {
                  GeneralDataBlock.AddBitmap(FullPath+".bmp");
              }          
              GeneralDataBlock.WriteBlankLine(1);
          }
          TextLines.Clear();
          SaveImage="LoadElevLat";
          FullPath="";
          FullPath=GetDocument().ArgumentList[0]+"\\"+GetDocument().ArgumentList[1]+SaveImage;
          if(File.Exists(FullPath+".bmp")==true)
          {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
              GeneralDataBlock.WriteBlankLine(1);
              TextLines.Add("- Lateral Load");
              GeneralDataBlock.WriteTextBlock(TextLines);

              if(makePng==true)
              {
                  Bitmap myBitmap=new Bitmap(FullPath+".bmp");
                  myBitmap.Save(FullPath+".png",System.Drawing.Imaging.ImageFormat.Png);
                  myBitmap.Dispose();
                  GeneralDataBlock.AddBitmap(FullPath+".png");
              }
              else
              {
                  GeneralDataBlock.AddBitmap(FullPath+".bmp");
              } 
              GeneralDataBlock.WriteBlankLine(1);
          }

          TextLines.Clear();
          // A page break closes the B.2 section whether or not any load image was found.
          GeneralDataBlock.AddPageBreak();

            return isSuccessful;
      }
      
      /// <summary>
      /// Writes the B.5 heading with one blank line before and after it; no results are written
      /// here.
      /// </summary>
      private void InsertStressCheck()
      {
          GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
          GeneralDataBlock.WriteBlankLine(1);
          List<string>TextLines=new List<string>();
          TextLines.Clear();
          TextLines.Add("B.5 Stress check results / Code check ");
          GeneralDataBlock.WriteTextBlock(TextLines);
          TextLines.Clear();
          GeneralDataBlock.WriteBlankLine(1);
      }

      /// <summary>
      /// Starts a new page instead of writing a blank line, writes the B.6 heading and one blank
      /// line, then passes the body of the section to InsertSection10_3 with the argument true.
      /// </summary>
      private void InsertRebar()
      {
          GeneralDataBlock.AddPageBreak();
          GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,12,1,0,0,0);
          List<string>TextLines=new List<string>();
          TextLines.Clear();
          TextLines.Add("B.6 Rebar Report ");
          GeneralDataBlock.WriteTextBlock(TextLines);
          GeneralDataBlock.WriteBlankLine(1);
          InsertSection10_3(true);
      }
      #endregion

        #region Creationg of Legends
     
      /// <summary>
      /// Writes one legend block for each section flag that is enabled, checked in a fixed order.
      /// Each block has a title written with style argument 1, entries written with style argument
      /// 0, and a trailing blank line. Some flags share a block (2.1/2.2, 4.1/4.2, 10.1/11.1 and
      /// 10.2/11.2), so that block is written once when either flag is set. If no flag is set,
      /// nothing is written.
      /// </summary>
      private void CreateLegend()
      {
          // One list serves every block, and each block clears it before adding its title and
          // again before adding its entries.
          List<string> TextLines = new List<string>();
          if ((GetDocument().Sec_2_1) || (GetDocument().Sec_2_2))
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              // When both 2.1 and 2.2 are set, the 2.2 title wins and the "Seg." entry is added.
              // For example, Sec_2_1 true and Sec_2_2 false give "Legend (2.1):" followed by six
              // entries without the segment row.
              if (GetDocument().Sec_2_2)
              {
                  TextLines.Add("Legend (2.2):");
              }
              else
              {
                  TextLines.Add("Legend (2.1):");
              }
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Span\tC = Cantilever");
              if (GetDocument().Sec_2_2)
              {
                  TextLines.Add("Seg.\tSegment number");
              }
              TextLines.Add("Form\t1 = Rectangular, 2 = T or Inverted L, 3 = I, 4 = Extended T or L section");
              TextLines.Add("Rh\tElevation of top surface");
              TextLines.Add("TF\tTop flange");
              TextLines.Add("MF\tMiddle flange");
              TextLines.Add("BF\tBottom flange");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if (GetDocument().Sec_2_5)
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (2.5):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              // Each row pairs a cap entry on the left with a drop panel entry on the right,
              // separated by tabs. The drop panel column has one more entry than the cap column,
              // so the last row fills the cap side with "---".
              TextLines.Add("Drop Cap Dimensions:\t\tDrop Panel Dimensions:");
              TextLines.Add("CAP T = Total depth of cap\t\tDROP TL = Total depth left of joint");
              TextLines.Add("CAP B = Transverse Width\t\tDROP TR = Total depth right of joint");
              TextLines.Add("CAP DL = Extension left of joint\tDROP B = Transverse Width");
              TextLines.Add("CAP DR = Extension right of joint\tDROP L = Extension left of joint");
              TextLines.Add("--- \t\t\tDROP R = Extension right of joint");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if (GetDocument().Sec_2_7)
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (2.7):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("The Column Boundary Condition (CBC):");
              TextLines.Add("Fixed at both\t\t\t\t1");
              TextLines.Add("Hinged at near end, fixed at far end\t\t2");
              TextLines.Add("Fixed at near end, hinged at far end\t\t3");
              TextLines.Add("Fixed at near end, roller with rotational fixity at far end\t4");
              TextLines.Add("LC\tLower Column");
              TextLines.Add("UC\tUpper Column");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if (GetDocument().Sec_3_1)
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (3.1):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Class:\tSW: Selfweight, LL: Live Load, SDL: Superimposed Dead Load, X: Other Loading");
              // The second entry contains a newline followed by a tab, so the list of Type
              // meanings continues on a second line inside one entry.
              TextLines.Add("Type:\tU: Uniform, P: Partial Uniform, L: Line Load, M: Applied Moment\n\tC: Concentrated Load, R: Triangle, V: Variable, T: Trapezoidal");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if ((GetDocument().Sec_4_1) || (GetDocument().Sec_4_2))
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (4.1, 4.2):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Yb: distance from centroid to bottom fiber");
              TextLines.Add("Yt: distance from centroid to top fiber");
              TextLines.Add("I: gross moment of inertia");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if (GetDocument().Sec_7_1)
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (7.1):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Type");
              TextLines.Add("  1 = reversed parabola");
              TextLines.Add("  2 = simple parabola with straight portion over support");
              TextLines.Add("  3 = harped tendon");
              TextLines.Add("  4 = straight tendon");
              TextLines.Add("  5 = extended reversed parabola");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if (GetDocument().Sec_7_2)
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (7.2):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("CGS C1: CGS of left middle point of tendon for type 5 profile");
              TextLines.Add("CGS C2: CGS of right middle point of tendon for type 5 profile or middle point of other types");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if (GetDocument().Sec_7_3)
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (7.3):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("From: Starting span of tendon");
              TextLines.Add("To: End span of tendon");
              TextLines.Add("Extension: Extension of the tendon after last span into the next span normalized to then span length");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if ((GetDocument().Sec_10_1) || (GetDocument().Sec_11_1))
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (10.1, 11.1):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("From: Beginning of rebar measured from left support of the span");
              TextLines.Add("To: End of rebar measured from left support of the span");
              TextLines.Add("As Required: Envelope of minimum and ultimate rebar");
              TextLines.Add("Ultimate: Required rebar for ultimate load combinations");
              TextLines.Add("Minimum: Required minimum rebar");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if ((GetDocument().Sec_10_2) || (GetDocument().Sec_11_2))
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (10.2, 11_2):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("ID: ID number of the bar as shown on graph");
              TextLines.Add("From: Beginning of rebar measured from left support of the span");
              TextLines.Add("Quantity: Number of bars");
              TextLines.Add("Size: Bar number");
              TextLines.Add("Length: Total length of the bar");
              TextLines.Add("Area: Area of reinforcement");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if (GetDocument().Sec_12)
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (12):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("d: Effective depth of section for shear rebar calculation");
              TextLines.Add("Vu: Ultimate shear");
              TextLines.Add("Ratio: ratio of ultimate to allowable shear stress");
              TextLines.Add("Req.: Required shear reinforcement per unit length");
              TextLines.Add("Spacing: Spacing between shear rebar");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          // Unlike the other blocks, this legend is read from punout_compact.dat in the folder
          // given by ArgumentList[0], using ReadBlockData with the shown arguments. Four passes
          // over the lines then change the text. Lines containing "SHstr" or "BMstr" are removed,
          // any line containing "TOTstr" is replaced with a fixed Stress line, and lines
          // containing "Column/Support ID" are removed.
          if (GetDocument().Sec_13)
          {
              // The BlockPunchingShear object is built from the current document and used here
              // only to read the legend lines.
              BlockPunchingShear BlockData = new BlockPunchingShear(GetDocument());
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (13):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              // TextLines now refers to the list returned by ReadBlockData, so the passes below
              // edit that list.
              TextLines = BlockData.ReadBlockData("LEGEND:", 4, "Note", GetDocument().ArgumentList[0] + "\\punout_compact.dat");
              // Removing an item and then decrementing the counter makes the loop check the same
              // index again, which now holds the following line, so matching lines that sit next
              // to each other are all removed. For example, ["a SHstr", "b SHstr", "c"] becomes
              // ["c"]: index 0 is removed twice, then "c" is kept.
              for (int TextCounter = 0; TextCounter < TextLines.Count; TextCounter++)
              {
                  string tempLine = TextLines[TextCounter];
                  if (tempLine.Contains("SHstr"))
                  {
                      TextLines.RemoveAt(TextCounter--);
                      continue;
                  }
              }
              for (int TextCounter = 0; TextCounter < TextLines.Count; TextCounter++)
              {
                  string tempLine = TextLines[TextCounter];
                  if (tempLine.Contains("BMstr"))
                  {
                      TextLines.RemoveAt(TextCounter--);
                      continue;
                  }
              }
              // The replacement keeps the line count the same, so the index does not need to be
              // decremented. This pass runs after the two removal passes, so a line that contains
              // both "SHstr" and "TOTstr" is removed rather than replaced.
              for (int TextCounter = 0; TextCounter < TextLines.Count; TextCounter++)
              {
                  string tempLine = TextLines[TextCounter];
                  if (tempLine.Contains("TOTstr"))
                  {
                      TextLines[TextCounter] = " Stress                                  : Maximum stress";
                      continue;
                  }
              }
              // The fixed Stress text contains none of the strings searched for, so this last
              // removal pass cannot remove a replaced line.
              for (int TextCounter = 0; TextCounter < TextLines.Count; TextCounter++)
              {
                  string tempLine = TextLines[TextCounter];
                  if (tempLine.Contains("Column/Support ID"))
                  {
                      TextLines.RemoveAt(TextCounter--);
                      continue;
                  }
              }
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          if (GetDocument().Sec_15_3)
          {
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (15.3):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("FL: Friction loss");
              TextLines.Add("LTL: Long term loss");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
          // Reads and filters the same file in the same four passes as the section 13 block. When
          // both Sec_13 and Sec_30 are set, the punching legend appears twice, once under each
          // title.
          if (GetDocument().Sec_30)
          {
              BlockPunchingShear BlockData = new BlockPunchingShear(GetDocument());
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
              TextLines.Clear();
              TextLines.Add("Legend (30):");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
              TextLines.Clear();
              TextLines = BlockData.ReadBlockData("LEGEND:", 4, "Note", GetDocument().ArgumentList[0] + "\\punout_compact.dat");
              for (int TextCounter = 0; TextCounter < TextLines.Count; TextCounter++)
              {
                  string tempLine = TextLines[TextCounter];
                  if (tempLine.Contains("SHstr"))
                  {
                      TextLines.RemoveAt(TextCounter--);
                      continue;
                  }
              }
              for (int TextCounter = 0; TextCounter < TextLines.Count; TextCounter++)
              {
                  string tempLine = TextLines[TextCounter];
                  if (tempLine.Contains("BMstr"))
                  {
                      TextLines.RemoveAt(TextCounter--);
                      continue;
                  }
              }
              for (int TextCounter = 0; TextCounter < TextLines.Count; TextCounter++)
              {
                  string tempLine = TextLines[TextCounter];
                  if (tempLine.Contains("TOTstr"))
                  {
                      TextLines[TextCounter] = " Stress                                  : Maximum stress";
                      continue;
                  }
              }
              for (int TextCounter = 0; TextCounter < TextLines.Count; TextCounter++)
              {
                  string tempLine = TextLines[TextCounter];
                  if (tempLine.Contains("Column/Support ID"))
                  {
                      TextLines.RemoveAt(TextCounter--);
                      continue;
                  }
              }
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteBlankLine(1);
          }
      }
      #endregion

        private void splitContainer2_Panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Creates PathName\FileName.grf and writes one line for each load combination whose Draw
        /// flag is set, in the order of LoadCombinations. The StreamWriter overwrites any existing
        /// file, so a run with no flagged combinations leaves an empty file.
        /// </summary>
        private void CreateBuilderSumFile()
        {

          string BSumPath=GetDocument().PathName+"\\"+GetDocument().FileName+".grf";
          System.IO.StreamWriter BSumFile=new System.IO.StreamWriter(BSumPath);
          
          foreach(CLoadCombination loadCombination in GetDocument().LoadCombinations)
          {
            if(loadCombination.Draw)
            {
              BSumFile.WriteLine(loadCombination.Name);
            }
          }
          // Close flushes the buffered lines to disk; until then, the file may not hold all the
          // names.
          BSumFile.Close();

        }

        /// <summary>
        /// Starts BuildSum.exe from ProgramFolder at most once, and only if at least one
        /// combination has Draw set. ProgramFolder is joined directly to the program name, so it
        /// must end with a path separator. The process handle is stored in the myProcess field
        /// rather than in a local variable.
        /// </summary>
        private void CallBuildersum()
        {
          foreach(CLoadCombination loadCombination in GetDocument().LoadCombinations)
          {
            if(loadCombination.Draw)
            {
              // The argument string works out as a quote, the PathName, two backslashes, a closing
              // quote and then " /4". Under the usual Windows command-line rule, two backslashes
              // before a quote become one, so the program receives PathName with a single trailing
              // backslash as one argument.
              myProcess=Process.Start(GetDocument().ProgramFolder+"BuildSum.exe","\""+GetDocument().PathName+"\\\\\" /4");
              // Blocks this thread until BuildSum.exe exits, so the steps that follow run only
              // after it has finished.
              myProcess.WaitForExit();
              if(myProcess!=null)
              {
                myProcess.Close();
              }
              // Returns after the first flagged combination. The program receives only the folder
              // and not a combination name, so more flagged combinations do not start it again.
              return;
            }
          }
        }

      

        /// <summary>
        /// For each combination with Draw set, writes a "LOAD COMBINATION" title. If the category
        /// is not "STRENGTH" and PTMode is 1, it then adds the top and bottom stress images
        /// followed by their captions. These steps match the first half of AddBuildersumGraphics,
        /// without the moment and rebar images and without page breaks.
        /// </summary>
        private void AddBuildersumGraphicsEnvelope()
        {
          string TempEMFFile="";
          List<string> TextLines=new List<string>();
     
          foreach(CLoadCombination loadCombination in GetDocument().LoadCombinations)
          {
            if(loadCombination.Draw)
            {
              GeneralDataBlock.WriteFontStyleBlock("Arial",10,1,0,0,1);
              TextLines.Clear();
              TextLines.Add("LOAD COMBINATION: "+loadCombination.Name);
              GeneralDataBlock.WriteTextBlock(TextLines);
              // The != comparison is exact and case-sensitive, so only the category "STRENGTH"
              // written in capitals skips the stress images.
              if(loadCombination.Category!="STRENGTH" && GetDocument().PTMode==1)
              {
                // File names carry no folder. For example, a combination named "Service1" in a
                // document with FileName "slab" gives "Service1_stress_top_slab.wmf". The second
                // image uses the argument 300 where the first uses 0.
                TempEMFFile=loadCombination.Name+"_stress_top_"+GetDocument().FileName+".wmf";
                GeneralDataBlock.AddBitmap(TempEMFFile, 0);
                TempEMFFile=loadCombination.Name+"_stress_bottom_"+GetDocument().FileName+".wmf";
                GeneralDataBlock.AddBitmap(TempEMFFile, 300);
                GeneralDataBlock.WriteBlankLine(1);
                GeneralDataBlock.WriteFontStyleBlock("Times",12,1,0,0,1);
                TextLines.Clear();
                TextLines.Add("Service Combination Stresses".ToUpper());
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteFontStyleBlock("Times",10,1,0,0,1);
                TextLines.Clear();
                TextLines.Add("(Tension stress positive)");
                GeneralDataBlock.WriteTextBlock(TextLines);
              }
              
            }
          }
        }

        /// <summary>
        /// Chooses combinations by text instead of the Draw flag: both Name and Category must
        /// contain "Envelope", and Contains is case-sensitive. For each match, it writes the title,
        /// adds the moment .wmf image and writes the DESIGN MOMENT captions, with no page break
        /// between matches.
        /// </summary>
        private void AddBuildersumGraphicsMoment()
        {
          string TempEMFFile="";
          List<string> TextLines=new List<string>();
          
          foreach(CLoadCombination loadCombination in GetDocument().LoadCombinations)
          {
            if(loadCombination.Name.Contains("Envelope") && loadCombination.Category.Contains("Envelope"))
            {
              GeneralDataBlock.WriteFontStyleBlock("Arial",10,1,0,0,1);
              TextLines.Clear();
              TextLines.Add("LOAD COMBINATION: "+loadCombination.Name);
              GeneralDataBlock.WriteTextBlock(TextLines);
              TempEMFFile=loadCombination.Name+"_moment_"+GetDocument().FileName+".wmf";
              GeneralDataBlock.AddBitmap(TempEMFFile, 0);
              GeneralDataBlock.WriteBlankLine(1);
              GeneralDataBlock.WriteFontStyleBlock("Times",12,1,0,0,1);
              TextLines.Clear();
              TextLines.Add("DESIGN MOMENT");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock("Times",10,1,0,0,1);
              TextLines.Clear();
              TextLines.Add("(Moment is drawn on tension side)");
              GeneralDataBlock.WriteTextBlock(TextLines);
            }
          }
        }

        /// <summary>
        /// For each combination with Draw set, writes the title, then the optional stress images,
        /// then the moment and rebar images, each followed by its captions. A page break after each
        /// combination means every flagged combination ends on its own page.
        /// </summary>
        private void AddBuildersumGraphics()
        {
          string TempEMFFile="";
          List<string> TextLines=new List<string>();
          foreach(CLoadCombination loadCombination in GetDocument().LoadCombinations)
          {
           
            if(loadCombination.Draw)
            {
              GeneralDataBlock.WriteFontStyleBlock("Arial",10,1,0,0,1);
              TextLines.Clear();
              TextLines.Add("LOAD COMBINATION: "+loadCombination.Name);
              GeneralDataBlock.WriteTextBlock(TextLines);
              // Uses the same rule as AddBuildersumGraphicsEnvelope: stress images appear only for
              // combinations outside "STRENGTH" and only when PTMode is 1.
              if(loadCombination.Category!="STRENGTH" && GetDocument().PTMode==1)
              {
                TempEMFFile=loadCombination.Name+"_stress_top_"+GetDocument().FileName+".wmf";
                GeneralDataBlock.AddBitmap(TempEMFFile, 0);
                TempEMFFile=loadCombination.Name+"_stress_bottom_"+GetDocument().FileName+".wmf";
                GeneralDataBlock.AddBitmap(TempEMFFile, 300);
                GeneralDataBlock.WriteBlankLine(1);
                GeneralDataBlock.WriteFontStyleBlock("Times",12,1,0,0,1);
                TextLines.Clear();
                TextLines.Add("Service Combination Stresses".ToUpper());
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteFontStyleBlock("Times",10,1,0,0,1);
                TextLines.Clear();
                TextLines.Add("(Tension stress positive)");
                GeneralDataBlock.WriteTextBlock(TextLines);
              }
              // Moment and rebar images are added for every flagged combination, including
              // "STRENGTH" ones and any PTMode value.
              TempEMFFile=loadCombination.Name+"_moment_"+GetDocument().FileName+".wmf";
              GeneralDataBlock.AddBitmap(TempEMFFile, 0);
              GeneralDataBlock.WriteBlankLine(1);
              GeneralDataBlock.WriteFontStyleBlock("Times",12,1,0,0,1);
              TextLines.Clear();
              TextLines.Add("DESIGN MOMENT");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock("Times",10,1,0,0,1);
              TextLines.Clear();
              TextLines.Add("(Moment is drawn on tension side)");
              GeneralDataBlock.WriteTextBlock(TextLines);
              TempEMFFile=loadCombination.Name+"_rebar_"+GetDocument().FileName+".wmf";
              GeneralDataBlock.AddBitmap(TempEMFFile, 0);
              GeneralDataBlock.WriteBlankLine(1);
              GeneralDataBlock.WriteFontStyleBlock("Times",12,1,0,0,1);
              TextLines.Clear();
              TextLines.Add("REINFORCEMENT");
              GeneralDataBlock.WriteTextBlock(TextLines);
              GeneralDataBlock.WriteFontStyleBlock("Times",10,1,0,0,1);
              TextLines.Clear();
              TextLines.Add("REQUIRED AND PROVIDED");
              GeneralDataBlock.WriteTextBlock(TextLines);

              // The break is also written after the last flagged combination, so whatever the
              // caller adds next starts on a new page.
              GeneralDataBlock.AddPageBreak();
            }
          }
         }
    }
}
