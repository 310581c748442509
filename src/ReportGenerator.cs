/*
 * Fills the form's mySourceTree with an outline of report sections and picks which entries appear
 * from flags read through GetDocument(). PopulateTree first turns the GenerateReport control on or
 * off by comparing two fields with fixed values. It then adds six top-level nodes in a fixed order
 * and hangs conditional children beneath them. Each child is attached by looking up its parent
 * with the string-key indexer of TreeNodeCollection, using the same text that was passed to
 * SetName for that parent. The concise branch and a few other entries also appear whenever
 * PrintStatus is false, while most tabular entries follow only their own Sec_ flags;
 * load-combination entries come from the document's LoadCombinations list.
 */
using System ;
using System.Windows.Forms ;
using System.Xml.XPath ;
namespace PTReportGenerator
{
	/// <summary>
	/// Summary description for ReportGenerator.
	/// </summary>
	public partial class ReportGenerator : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the whole outline in one pass by appending to mySourceTree; nothing here clears
		/// the tree, so a caller that repopulates must clear it first or every root is appended
		/// again.
		/// </summary>
		public void PopulateTree() 
		{

			// GenerateReport is enabled only when mypasskey equals 16000 and mypasskeykey equals
			// 32000 at the moment this runs; any other pair, such as 16000 and 0, disables it. The
			// tree is still built in both cases, so the outline can be browsed while generation is
			// off.
			if (mypasskey == 16000 && mypasskeykey == 32000)
			{
				this.GenerateReport.Enabled = true;
			}
			else
			{
				this.GenerateReport.Enabled = false;
			}

			// One local is reused for the three fixed roots; the collection keeps each added node,
			// so assigning a fresh TreeNode to the local afterwards does not touch the node
			// already in the tree.
			TreeNode newNode;
            
			// Roots appear in the order they are added: cover, contents, concise, compact tabular,
			// detailed tabular, graphical, and, only under the load-combination condition at the
			// end, Legend.
			newNode = new TreeNode();
			// Every node is named before it is added, and later child lookups search for exactly
			// that string, so a label and its lookups must always be changed together.
			SetName(newNode, "Report Cover");
			this.mySourceTree.Nodes.Add(newNode);

			
			
			newNode = new TreeNode();
			SetName(newNode, "Table of Contents");
			this.mySourceTree.Nodes.Add(newNode);


			newNode = new TreeNode();
			SetName(newNode, "Concise Report");
			this.mySourceTree.Nodes.Add(newNode);

            // Scratch references for the concise branch, one per depth; they are reassigned for
            // every entry, and the tree itself holds the nodes.
            TreeNode tNodeSecondLevel;
            TreeNode tNodeThirdLevel;
            TreeNode tNodeForthLevel;
			
			if(this.GetDocument().CONCISEv_DesCrit || !this.GetDocument().PrintStatus)
			{
			}

            // Concise entries use the test flag || !PrintStatus: with PrintStatus false every
            // concise entry is added whatever its flag, and with PrintStatus true only entries
            // whose own flag is set appear. For example, CONCISEv_DesPL false with PrintStatus
            // true leaves out node A.
            if(this.GetDocument().CONCISEv_DesPL || !this.GetDocument().PrintStatus)
            {
                tNodeSecondLevel = new TreeNode();
                SetName(tNodeSecondLevel, "A. - Project Design Parameters and Load Combinations ");
                this.mySourceTree.Nodes["Concise Report"].Nodes.Add(tNodeSecondLevel);
            }
			
            // A.1 is found under node A by a label that ends in a space, and its flag is tested
            // apart from CONCISEv_DesPL. So when PrintStatus is true, setting CONCISEv_DesParam or
            // CONCISEv_DesLoad requires CONCISEv_DesPL too. Without it the key lookup returns null
            // and the following .Nodes access throws.
            if(this.GetDocument().CONCISEv_DesParam || !this.GetDocument().PrintStatus)
            {
                tNodeThirdLevel = new TreeNode();
                SetName(tNodeThirdLevel, "A.1 - Project Design Parameters ");
                this.mySourceTree.Nodes["Concise Report"].Nodes["A. - Project Design Parameters and Load Combinations "].Nodes.Add(tNodeThirdLevel);
            }
            
		
            // The parent key must match node A's label character for character, including the
            // final space; changing that text in only one place makes the lookup return null.
            if(this.GetDocument().CONCISEv_DesLoad || !this.GetDocument().PrintStatus)
            {
                tNodeThirdLevel = new TreeNode();
                SetName(tNodeThirdLevel, "A.2 - Load Combinations ");
                this.mySourceTree.Nodes["Concise Report"].Nodes["A. - Project Design Parameters and Load Combinations "].Nodes.Add(tNodeThirdLevel);
            }


			// Node B's label appends SpecificTitle, so it varies by document, and each B.x lookup
			// below rebuilds the same concatenation to find it. With SpecificTitle "Strip 1" the
			// key is "B. - Design Strip Report Strip 1"; a null title concatenates as an empty
			// string, leaving the trailing space.
			if(this.GetDocument().CONCISEv_Name || !this.GetDocument().PrintStatus)
			{
				tNodeSecondLevel = new TreeNode();
				SetName(tNodeSecondLevel, "B. - Design Strip Report " + this.GetDocument().SpecificTitle);
				this.mySourceTree.Nodes["Concise Report"].Nodes.Add(tNodeSecondLevel);
			}

			// B.1 through B.9, nine entries, all need node B: when PrintStatus is true, any of
			// their flags being set requires CONCISEv_Name as well.
			if(this.GetDocument().CONCISEv_Geometry || !this.GetDocument().PrintStatus)
			{
				tNodeThirdLevel = new TreeNode();
				SetName(tNodeThirdLevel, "B.1 - Geometry");
				this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes.Add(tNodeThirdLevel);

			}
			
			if (this.GetDocument().CONCISEv_Loads || !this.GetDocument().PrintStatus)
			{
				tNodeThirdLevel = new TreeNode();
				SetName(tNodeThirdLevel, "B.2 - Applied Loads");
				this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes.Add(tNodeThirdLevel);

			}

			// Design Moments gets a fourth level; once B.3 is added it becomes the parent for the
			// envelope entries added by the loop below.
			if(this.GetDocument().CONCISEv_Moments || !this.GetDocument().PrintStatus)
			{
			
				tNodeThirdLevel = new TreeNode();
				SetName(tNodeThirdLevel, "B.3 - Design Moments");
				this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes.Add(tNodeThirdLevel);

				// Scans every load combination but adds a child only for those named exactly
				// "Envelope"; string == is ordinal and case-sensitive, so "envelope" is skipped.
				// Two combinations with that name give two children, and none leaves B.3 without
				// children.
				foreach(CLoadCombination myCombo in this.GetDocument().LoadCombinations)
				{
					if (myCombo.Name == "Envelope") 
					{
						tNodeForthLevel = new TreeNode();
						SetName(tNodeForthLevel, myCombo.Name);
						this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes["B.3 - Design Moments"].Nodes.Add(tNodeForthLevel);
							 
					}
				}
			}
			// Sibling order under B comes from the order of these blocks, so moving a block moves
			// its entry in the tree even though its numbered label stays the same.
			if(this.GetDocument().CONCISEv_Tendon || !this.GetDocument().PrintStatus)
			{
				tNodeThirdLevel = new TreeNode();
				SetName(tNodeThirdLevel, "B.4 - Tendon Profile");
				this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes.Add(tNodeThirdLevel);
			}
			// B.5 repeats the B.3 pattern; its fourth-level lookup is keyed on the full B.5 label,
			// including the " / " inside it.
			if(this.GetDocument().CONCISEv_Stress || !this.GetDocument().PrintStatus)
			{
				tNodeThirdLevel = new TreeNode();
				SetName(tNodeThirdLevel, "B.5 - Stress check / Code check");
				this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes.Add(tNodeThirdLevel);
            
				// Same Envelope filter as under B.3; given the same LoadCombinations list, B.3 and
				// B.5 end up with the same number of Envelope children.
				foreach(CLoadCombination myCombo in this.GetDocument().LoadCombinations)
				{
					if (myCombo.Name == "Envelope") 
					{
						tNodeForthLevel = new TreeNode();
						SetName(tNodeForthLevel, myCombo.Name);
						this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes["B.5 - Stress check / Code check"].Nodes.Add(tNodeForthLevel);
					}
				}
			}
			// B.6 through B.9 are leaves with no fourth level; each needs only node B to exist.
			if(this.GetDocument().CONCISEv_Rebar || !this.GetDocument().PrintStatus)
			{
				tNodeThirdLevel = new TreeNode();
				SetName(tNodeThirdLevel, "B.6 - Rebar Report");
				this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes.Add(tNodeThirdLevel);

			}
			if(this.GetDocument().CONCISEv_Punching || !this.GetDocument().PrintStatus)
			{
				tNodeThirdLevel = new TreeNode();
				SetName(tNodeThirdLevel, "B.7 - Punching Shear");
				this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes.Add(tNodeThirdLevel);

			}
			
			if(this.GetDocument().CONCISEv_Deflection || !this.GetDocument().PrintStatus)
			{
				tNodeThirdLevel = new TreeNode();
				SetName(tNodeThirdLevel, "B.8 - Deflection");
				this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes.Add(tNodeThirdLevel);

			}
			// Last concise entry; the tabular and graphical parts below use their own set of
			// locals.
			if(this.GetDocument().CONCISEv_Quantities || !this.GetDocument().PrintStatus)
			{
				tNodeThirdLevel = new TreeNode();
				SetName(tNodeThirdLevel, "B.9 - Quantities");
				this.mySourceTree.Nodes["Concise Report"].Nodes["B. - Design Strip Report " + this.GetDocument().SpecificTitle].Nodes.Add(tNodeThirdLevel);
			}

			

			// END of Concise Report List


			TreeNode tNodeNonTrivial;
			// Locals for both tabular roots and the graphical root, reused the same way as the
			// concise ones.
			TreeNode tNodeNonTrivialSecondLevel;
			TreeNode tNodeNonTrivialThirdLevel;
			TreeNode tNodeNonTrivialForthLevel;



			// Compact tabular entries depend only on their Sec_ flags; PrintStatus is consulted
			// only in the 10.3 group. The root itself is always added, so with every flag false it
			// stays as an empty node.
			tNodeNonTrivial = new TreeNode();
			SetName(tNodeNonTrivial, "Tabular Reports - Compact");
			this.mySourceTree.Nodes.Add(tNodeNonTrivial);
			
			// Section 1 is a leaf with no subsections.
			if (this.GetDocument().Sec_1) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "1 - User Specified General Analysis and Design Parameters");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			// Node 2 is the parent for seven subsections, 2.1 to 2.7, each found through the key
			// "2 - Input Geometry".
			if (this.GetDocument().Sec_2)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "2 - Input Geometry");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			// Each Sec_2_x flag is checked on its own, so the code requires Sec_2 to be true
			// whenever any Sec_2_x is true. Otherwise the parent lookup returns null and the Add
			// throws; the same rule holds for every numbered parent and child below.
			if (this.GetDocument().Sec_2_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "2.1 - Principal Span Data of Uniform Spans");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["2 - Input Geometry"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_2_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "2.2 - Detailed Data for Nonuniform Spans");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["2 - Input Geometry"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_2_3) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "2.3 - Effective Width Data of Uniform Spans");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["2 - Input Geometry"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_2_4) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "2.4 - Effective Width Data for Non-Uniform Spans");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["2 - Input Geometry"].Nodes.Add(tNodeNonTrivialThirdLevel);

			}
			if (this.GetDocument().Sec_2_5) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "2.5 - Drop Cap and Drop Panel Data");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["2 - Input Geometry"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_2_6) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "2.6 - Transverse Beam Data");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["2 - Input Geometry"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_2_7) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "2.7 - Support Width and Column Data");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["2 - Input Geometry"].Nodes.Add(tNodeNonTrivialThirdLevel);

			}
			// Section 3 has two children, found under the key "3 - Input Applied Loading"; the
			// apostrophe in the 3.1 label is part of that child's text and needs no escaping.
			if (this.GetDocument().Sec_3)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "3 - Input Applied Loading");
				
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_3_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "3.1 - Loading As Appears in User's Input Screen");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["3 - Input Applied Loading"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_3_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "3.2 - Compiled Loads");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["3 - Input Applied Loading"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			

			// Section 4 has two children, 4.1 and 4.2.
			if (this.GetDocument().Sec_4)
			{	
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "4 - Calculated Section Properties");
				
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_4_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "4.1 - Section Properties of Uniform Spans and Cantilevers");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["4 - Calculated Section Properties"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_4_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "4.2 - Section Properties for Non-Uniform Spans");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["4 - Calculated Section Properties"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}

			// Section 5 has four children: two excluding live load and two for live load.
			if( this.GetDocument().Sec_5)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "5 - Moments, Shears and Reactions");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			// The four Sec_5_x flags are independent of one another, so any subset can appear,
			// always in the fixed order of these blocks.
			if (this.GetDocument().Sec_5_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "5.1 - Span Moments and Shears (Excluding Live Load)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["5 - Moments, Shears and Reactions"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_5_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "5.2 - Reactions and Column Moments (Excluding Live Load)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["5 - Moments, Shears and Reactions"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_5_3) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "5.3 - Span Moments and Shears (Live Load)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["5 - Moments, Shears and Reactions"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_5_4) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "5.4 - Reactions and Column Moments (Live Load)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["5 - Moments, Shears and Reactions"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			// Section 6 has two children, split the same way by live load.
			if(this.GetDocument().Sec_6)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "6 - Moments Reduced to Face of Support");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_6_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "6.1 - Reduced Moments at Face of Support (Excluding Live Load)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["6 - Moments Reduced to Face of Support"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_6_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "6.2 - Reduced Moments at Face of Support (Live Load)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["6 - Moments Reduced to Face of Support"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			// Section 7 has six children, 7.1 to 7.6, all keyed on the full "7 - Selected
			// Post-Tensioning Forces and Tendon Profiles" label.
			if(this.GetDocument().Sec_7)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "7 - Selected Post-Tensioning Forces and Tendon Profiles");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_7_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "7.1 - Tendon Profile");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["7 - Selected Post-Tensioning Forces and Tendon Profiles"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_7_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "7.2 - Selected Post-Tensioning Forces and Tendon Drape");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["7 - Selected Post-Tensioning Forces and Tendon Profiles"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_7_3) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "7.3 - Tendon Extents and Stressing Conditions");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["7 - Selected Post-Tensioning Forces and Tendon Profiles"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_7_4) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "7.4 - Required Minimum Post-Tensioning Forces");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["7 - Selected Post-Tensioning Forces and Tendon Profiles"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_7_5) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "7.5 - Service Stresses");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["7 - Selected Post-Tensioning Forces and Tendon Profiles"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_7_6) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "7.6 - Post-Tensioning Balance Moments, Shears and Reactions");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["7 - Selected Post-Tensioning Forces and Tendon Profiles"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}

			// Section 8 has four children.
			if (this.GetDocument().Sec_8)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "8 - Factored Moments and Reactions Envelope");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_8_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "8.1 - Factored Design Moments (Not Redistributed)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["8 - Factored Moments and Reactions Envelope"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_8_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "8.2 - Reactions and Column Moments");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["8 - Factored Moments and Reactions Envelope"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_8_3) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "8.3 - Secondary Moments");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["8 - Factored Moments and Reactions Envelope"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_8_4) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "8.4 - Factored Design Moments (Redistributed)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["8 - Factored Moments and Reactions Envelope"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}

			// Section 9 has three children.
			if (this.GetDocument().Sec_9)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "9 - Factored Lateral Moments Envelope");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_9_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "9.1 - Input Lateral Moments");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["9 - Factored Lateral Moments Envelope"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_9_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "9.2 - Factored Lateral Moments (Not Redistributed)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["9 - Factored Lateral Moments Envelope"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_9_3) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "9.3 - Factored Lateral Moments (Redistributed)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["9 - Factored Lateral Moments Envelope"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}

			// Sections 10 and 11 are the only compact sections with a fourth level. Those entries
			// are found through a three-step key chain: the root, then node 10, then 10.x.
			if (this.GetDocument().Sec_10)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "10 - Mild Steel (No Redistribution)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_10_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "10.1 - Required Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			// 10.1.x entries need both node 10 and node 10.1; Sec_10_1_1 true with Sec_10_1 false
			// fails the second lookup even when Sec_10 is true.
			if (this.GetDocument().Sec_10_1_1) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.1.1 - Total Strip Required Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.1 - Required Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_10_1_2) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.1.2 - Column Strip Required Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.1 - Required Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_10_1_3) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.1.3 - Middle Strip Required Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.1 - Required Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}



			// 10.2 carries six fourth-level children, alternating provided rebar and steel
			// disposition for total, column and middle strips.
			if (this.GetDocument().Sec_10_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "10.2 - Provided Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_10_2_1) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.2.1 - Total Strip Provided Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_10_2_2) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.2.2 - Total Strip Steel Disposition");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_10_2_3) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.2.3 - Column Strip Provided Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_10_2_4) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.2.4 - Column Strip Steel Disposition");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}	
			if (this.GetDocument().Sec_10_2_5) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.2.5 - Middle Strip Provided Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_10_2_6) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.2.6 - Middle Strip Steel Disposition");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}


			// 10.3 is the only compact group that consults PrintStatus, and it also requires
			// Sec_10, so node 10 exists for this lookup. Example: PrintStatus false with Sec_10
			// true adds 10.3 even if Sec_10_3 is false, and Sec_10 false skips it whatever the
			// other flags are.
			if ((this.GetDocument().Sec_10_3 || !this.GetDocument().PrintStatus) && this.GetDocument().Sec_10)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "10.3 - Base Reinforcement");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			// The 10.3.x entries are guarded by Sec_10 but not by the 10.3 test. So with
			// PrintStatus true, Sec_10_3_1 true and Sec_10_3 false, node 10.3 is absent and the
			// lookup returns null. With PrintStatus false, both 10.3.x entries are added along
			// with 10.3.
			if ((this.GetDocument().Sec_10_3_1 || !this.GetDocument().PrintStatus) && this.GetDocument().Sec_10)
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.3.1 - Isolated bars");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.3 - Base Reinforcement"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if ((this.GetDocument().Sec_10_3_2 || !this.GetDocument().PrintStatus) && this.GetDocument().Sec_10)
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "10.3.2 - Mesh Reinforcement");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["10 - Mild Steel (No Redistribution)"].Nodes["10.3 - Base Reinforcement"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			
			// Section 11 mirrors 10.1 and 10.2 under the redistributed parent. It has no 11.3
			// group and no PrintStatus test.
			if (this.GetDocument().Sec_11)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "11 - Mild Steel (Redistributed)");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_11_1) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "11.1 - Required Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_11_1_1) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "11.1.1 - Total Strip Required Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes["11.1 - Required Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_11_1_2) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "11.1.2 - Column Strip Required Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes["11.1 - Required Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_11_1_3) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "11.1.3 - Middle Strip Required Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes["11.1 - Required Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}



			// 11.2 has the same six child labels as 10.2; a key only has to be unique among
			// siblings, so repeating labels under a different parent does not disturb lookups.
			if (this.GetDocument().Sec_11_2) 
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "11.2 - Provided Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_11_2_1) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "11.2.1 - Total Strip Provided Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes["11.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_11_2_2) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "11.2.2 - Total Strip Steel Disposition");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes["11.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_11_2_3) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "11.2.3 - Column Strip Provided Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes["11.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_11_2_4) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "11.2.4 - Column Strip Steel Disposition");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes["11.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}	
			if (this.GetDocument().Sec_11_2_5) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "11.2.5 - Middle Strip Provided Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes["11.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}
			if (this.GetDocument().Sec_11_2_6) 
			{
				tNodeNonTrivialForthLevel = new TreeNode();
				SetName(tNodeNonTrivialForthLevel, "11.2.6 - Middle Strip Steel Disposition");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["11 - Mild Steel (Redistributed)"].Nodes["11.2 - Provided Rebar"].Nodes.Add(tNodeNonTrivialForthLevel);
			}

			// Section 12 has a single child, as does section 14 further down.
			if (this.GetDocument().Sec_12)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "12 - Shear Reinforcement");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_12_1)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "12.1 - Shear Calculation Envelope");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["12 - Shear Reinforcement"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}

			// Section 13 has three children; 13.3 and the detailed section 30 share its wording
			// after the number, and each collection resolves keys only among its own nodes.
			if (this.GetDocument().Sec_13)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "13 - Punching Shear Reinforcement");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_13_1)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "13.1 - Critical Section Geometry");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["13 - Punching Shear Reinforcement"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_13_2)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "13.2 - Critical Section Stresses");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["13 - Punching Shear Reinforcement"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_13_3)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "13.3 - Punching Shear Reinforcement");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["13 - Punching Shear Reinforcement"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}

			if (this.GetDocument().Sec_14)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "14 - Deflections");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_14_1)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "14.1 - Maximum Span Deflections");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["14 - Deflections"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}


			// Section 15 has six children, the largest second-level group in the compact root
			// along with section 7.
			if (this.GetDocument().Sec_15)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "15 - Friction, Elongation and Longterm Losses");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_15_1)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "15.1 - Input Parameters");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["15 - Friction, Elongation and Longterm Losses"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_15_2)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "15.2 - Longterm Losses");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["15 - Friction, Elongation and Longterm Losses"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_15_3)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "15.3 - Friction and Longterm Loss Calculation");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["15 - Friction, Elongation and Longterm Losses"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_15_4)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "15.4 - Summary");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["15 - Friction, Elongation and Longterm Losses"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_15_5)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "15.5 - Critical Stress Ratios");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["15 - Friction, Elongation and Longterm Losses"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			// 15.6 shares the word "Summary" with 15.4, but the numeric prefixes keep the full
			// labels distinct, and neither is used as a lookup key later.
			if (this.GetDocument().Sec_15_6)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "15.6 - Summary");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["15 - Friction, Elongation and Longterm Losses"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}

			// Section 16 closes the compact root with two children.
			if (this.GetDocument().Sec_16)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "16 - Unbalanced Moment Reinforcement");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_16_1)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "16.1 - No Redistribution");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["16 - Unbalanced Moment Reinforcement"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_16_2)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "16.2 - Redistributed");
				this.mySourceTree.Nodes["Tabular Reports - Compact"].Nodes["16 - Unbalanced Moment Reinforcement"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}


			// Second tabular root, always added. Its sections 21 to 33 are leaves except 32, with
			// two children, and 33, with three.
			tNodeNonTrivial = new TreeNode();
			SetName(tNodeNonTrivial, "Tabular Reports - Detailed");
			this.mySourceTree.Nodes.Add(tNodeNonTrivial);
			
			// No detailed flag consults PrintStatus; each entry appears only when its own Sec_
			// flag is true.
			if (this.GetDocument().Sec_21) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "21 - Tendon Heights");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}

			if (this.GetDocument().Sec_22) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "22 - Post-Tensioning Balanced Loading");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}


			if (this.GetDocument().Sec_23) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "23 - Detailed Moments");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}

			if (this.GetDocument().Sec_24) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "24 - Detailed Shears");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}

			if (this.GetDocument().Sec_25) 
				{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "25 - Factored Moments and Reactions");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}

			if (this.GetDocument().Sec_26) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "26 - Factored Lateral Moments");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_27) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "27 - Detailed Stresses");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_28) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "28 - Required Post-Tensioning");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_29) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "29 - Detailed Rebar");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_30) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "30 - Punching Shear Reinforcement");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_31) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "31 - Detailed Friction and Longterm Stress Losses");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_32) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "32 - Unbalanced Moment Reinforcement");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			// 32.x entries require Sec_32, because the lookup starts from the detailed root; the
			// compact section 16, which has matching child labels, lies under another root and is
			// never found here.
			if (this.GetDocument().Sec_32_1)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "32.1 - No Redistribution");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes["32 - Unbalanced Moment Reinforcement"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_32_2)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "32.2 - Redistributed");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes["32 - Unbalanced Moment Reinforcement"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			// Section 33 has three children; its 33.3 Deflection entry is separate from the
			// graphical Deflection node because they sit in different collections.
			if (this.GetDocument().Sec_33) 
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "33 - Investigation Mode");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes.Add(tNodeNonTrivialSecondLevel);
			}
			if (this.GetDocument().Sec_33_1)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "33.1 - Moment Capacity");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes["33 - Investigation Mode"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_33_2)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "33.2 - Reinforcement");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes["33 - Investigation Mode"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}
			if (this.GetDocument().Sec_33_3)
			{
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "33.3 - Deflection");
				this.mySourceTree.Nodes["Tabular Reports - Detailed"].Nodes["33 - Investigation Mode"].Nodes.Add(tNodeNonTrivialThirdLevel);
			}


			// graphincal data

			tNodeNonTrivial = new TreeNode();
			// Graphical root, always added; its children depend on PTMode and on the
			// load-combination test, not on numbered Sec_ flags.
			SetName(tNodeNonTrivial, "Graphical Reports");
			this.mySourceTree.Nodes.Add(tNodeNonTrivial);


			// PT-Force and PT-Profile are added only when PTMode is exactly 1; any other value,
			// such as 0 or 2, leaves them out. The Prestressing and Hyper-Static load cases
			// further down use the same test.
			if(this.GetDocument().PTMode==1)
			{

				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "PT-Force");
				this.mySourceTree.Nodes["Graphical Reports"].Nodes.Add(tNodeNonTrivialSecondLevel);

				
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "PT-Profile");
				this.mySourceTree.Nodes["Graphical Reports"].Nodes.Add(tNodeNonTrivialSecondLevel);
				

				
			}







			// Deflection and Load Cases are unconditional, so the graphical root always has at
			// least these two children.
			tNodeNonTrivialSecondLevel = new TreeNode();
			SetName(tNodeNonTrivialSecondLevel, "Deflection");
			this.mySourceTree.Nodes["Graphical Reports"].Nodes.Add(tNodeNonTrivialSecondLevel);
	

			//loading
			tNodeNonTrivialSecondLevel = new TreeNode();
			// Load Cases always holds four fixed children in this order, growing to six when
			// PTMode is 1.
			SetName(tNodeNonTrivialSecondLevel, "Load Cases");
			this.mySourceTree.Nodes["Graphical Reports"].Nodes.Add(tNodeNonTrivialSecondLevel);
			
			tNodeNonTrivialThirdLevel = new TreeNode();
			SetName(tNodeNonTrivialThirdLevel, "Selfweight");
			this.mySourceTree.Nodes["Graphical Reports"].Nodes["Load Cases"].Nodes.Add(tNodeNonTrivialThirdLevel);
			
			tNodeNonTrivialThirdLevel = new TreeNode();
			SetName(tNodeNonTrivialThirdLevel, "Super Imposed Dead");
			this.mySourceTree.Nodes["Graphical Reports"].Nodes["Load Cases"].Nodes.Add(tNodeNonTrivialThirdLevel);

			tNodeNonTrivialThirdLevel = new TreeNode();
			SetName(tNodeNonTrivialThirdLevel, "Live");
			this.mySourceTree.Nodes["Graphical Reports"].Nodes["Load Cases"].Nodes.Add(tNodeNonTrivialThirdLevel);
			
			tNodeNonTrivialThirdLevel = new TreeNode();
			SetName(tNodeNonTrivialThirdLevel, "Other");
			this.mySourceTree.Nodes["Graphical Reports"].Nodes["Load Cases"].Nodes.Add(tNodeNonTrivialThirdLevel);

			// Added after Other, so in PT mode the load cases end with Prestressing and then
			// Hyper-Static.
			if(this.GetDocument().PTMode==1)
			{
				
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "Prestressing");
				this.mySourceTree.Nodes["Graphical Reports"].Nodes["Load Cases"].Nodes.Add(tNodeNonTrivialThirdLevel);
				
				
				
				tNodeNonTrivialThirdLevel = new TreeNode();
				SetName(tNodeNonTrivialThirdLevel, "Hyper-Static");
				this.mySourceTree.Nodes["Graphical Reports"].Nodes["Load Cases"].Nodes.Add(tNodeNonTrivialThirdLevel);				

			}






			// Uses the concise-style test: Load Combinations is shown when Sec_Load_Combo is set
			// or when PrintStatus is false.
			if (this.GetDocument().Sec_Load_Combo || !this.GetDocument().PrintStatus)
			{
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "Load Combinations");
				this.mySourceTree.Nodes["Graphical Reports"].Nodes.Add(tNodeNonTrivialSecondLevel);

				// Adds one child per load combination, in list order and named after the
				// combination, unlike the concise loops that keep only Envelope. An empty list
				// leaves the node childless, and two combinations with the same name become two
				// sibling nodes with equal labels.
				foreach (CLoadCombination myCombo in this.GetDocument().LoadCombinations)
				{
					tNodeNonTrivialThirdLevel = new TreeNode();
					SetName(tNodeNonTrivialThirdLevel, myCombo.Name);
					this.mySourceTree.Nodes["Graphical Reports"].Nodes["Load Combinations"].Nodes.Add(tNodeNonTrivialThirdLevel);
				}
			
				// Legend is added to mySourceTree.Nodes at the top level, not under Graphical
				// Reports, and only inside this condition, so it is the seventh root when present
				// and absent otherwise.
				tNodeNonTrivialSecondLevel = new TreeNode();
				SetName(tNodeNonTrivialSecondLevel, "Legend");
				this.mySourceTree.Nodes.Add(tNodeNonTrivialSecondLevel);
			}
		}
	}
}
