/*
 * Builds the report's section choices from a tri-state tree and opens a finished report in an
 * external viewer. Each check change in mySourceTree rebuilds myTargetTree from scratch, keeping
 * only nodes whose check state is not Unchecked and copying just their names. SetSectionValues
 * then reads myTargetTree by node name and turns on the matching section, graph and
 * load-combination flags on the document returned by GetDocument, so the target tree has to be
 * rebuilt before it runs and node names have to match its string literals exactly. ReportView
 * tries Word, then WordPad, then the shell's default program for the file.
 */
namespace PTReportGenerator
{
	#region USING DIRECTIVES
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Windows.Forms;
	using SIL.FieldWorks.Common.Controls; //this is used to control selection of all the children of a node
	using System.Xml.XPath;
	using System.Xml.Serialization;
	using System.Net.NetworkInformation;
	#endregion

	public partial class ReportGenerator : System.Windows.Forms.Form
	{
		#region Construction - Destruction
		
		/// <summary>
		/// Every flag that SetSectionValues sets goes through this accessor, so it always writes to
		/// the document held in myDoc.
		/// </summary>
		private CDoc GetDocument()
		{
			return myDoc;
		}

		/// <summary>
		/// Name and Text are set to the same string. Name is the key that TreeNodeCollection.Find
		/// matches in SetSectionValues, and Text is what the user sees, so the two stay in step.
		/// </summary>
		private void SetName(TreeNode myNode, string name)
		{
			myNode.Name = name;
			myNode.Text = name;
		}

		/// <summary>
		/// Any check change, on any node, rebuilds the whole target tree rather than patching it.
		/// </summary>
		private void myTree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			UpdateReportTree();
		}

		/// <summary>
		/// Clears myTargetTree and rebuilds it from the roots of mySourceTree. For example, take a
		/// root "Concise Report" in the indeterminate state, with "B.1 - Geometry" checked and "B.2
		/// - Applied Loads" unchecked. The target then gets "Concise Report" with "B.1 - Geometry"
		/// as its only child.
		/// </summary>
		private void UpdateReportTree()//It copies the source tree that is user selected
		{
			// Layout is suspended during the Clear and the Adds, and is resumed with false at the
			// end, so no immediate layout pass is forced.
			this.SuspendLayout();//Don't update this form until the operation is complete.
			myTargetTree.Nodes.Clear();
			for (int i = 0; i < mySourceTree.Nodes.Count ; i++)
			{
				// The copy carries only the node's name, with no check state and no children.
				// Children are attached afterwards by AddNodestoThisNode.
				TreeNode clone = Duplicate(mySourceTree.Nodes[i]);
				// Both Checked and indeterminate roots are kept. A partly checked root therefore
				// stays in the tree as the path to its checked descendants.
				if (mySourceTree.GetChecked(mySourceTree.Nodes[i]) != TriStateTreeView.CheckState.Unchecked)
				{
					myTargetTree.Nodes.Add(clone);
					// Recursion starts after the clone is already attached, so each level adds
					// children to a node that is already in the target tree.
					AddNodestoThisNode(clone, mySourceTree.Nodes[i]);
				}
			}
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Walks the children of BaseNode depth-first and appends copies of every child that is not
		/// Unchecked under node, keeping their source order. An Unchecked child is skipped together
		/// with its whole subtree, because the recursion only descends into children that were
		/// kept.
		/// </summary>
		private void AddNodestoThisNode(TreeNode node, TreeNode BaseNode)
		{
			for (int i = 0 ; i < BaseNode.Nodes.Count ; i++)	
			{
				if (mySourceTree.GetChecked(BaseNode.Nodes[i])!= TriStateTreeView.CheckState.Unchecked)
				{
					TreeNode clone2 = Duplicate(BaseNode.Nodes[i]);
					node.Nodes.Add(clone2);
					// This guard only avoids a call for leaf nodes. The loop would do nothing on
					// an empty child collection anyway.
					if(BaseNode.Nodes[i].Nodes.Count >0)
					{
						AddNodestoThisNode(clone2, BaseNode.Nodes[i]);
					}
				}
			}
		}

		/// <summary>
		/// Makes a bare node that carries only the name, through SetName. Tag, check state and
		/// children of the source node are not copied.
		/// </summary>
		private TreeNode Duplicate(TreeNode node)
		{
			TreeNode clone = new TreeNode();
			SetName(clone, node.Name);
			return clone;
		}
		
		
	/// <summary>
	/// Blank or whitespace-only names show a message and return. A name that points to no existing
	/// file returns silently, with no message.
	/// </summary>
	private void ReportView(string FileName)
		{
			if (FileName.Trim() == "")
			{
				MessageBox.Show ("No report has been generated");
				return;
			}
			if (!(System.IO.File.Exists(FileName))) return;

			try
			{
				// The path is wrapped in quotes so that a path containing spaces reaches the
				// program as one argument.
				myProcess = Process.Start ("winword.EXE","\"" +  FileName + "\"");
			}
				
			catch
			{
				// Only reached if starting Word threw an exception. WordPad is tried next with the
				// same quoted argument, and if that also throws, a message is shown.
				try
				{
					myProcess = Process.Start ("wordpad.EXE","\"" +  FileName + "\"");
				}
				catch
				{
					MessageBox.Show ("Could not locate WORD or WORDPAD on your computer");
				}
			}
			// If neither program left a process in myProcess, the file path itself is handed to
			// Process.Start, so the shell picks the program registered for the file's extension.
			// This call sits outside any try block, so an exception here propagates to the caller.
			if(myProcess==null)
			{
				myProcess = Process.Start ("\"" +  FileName + "\"");
			}			

			if(myProcess!=null)
			{
				// Close releases the Process component's resources. It does not end the viewer,
				// which keeps running with the report open.
				myProcess.Close();
			}
				
				
		}

		#endregion

		/// <summary>
		/// Every check below only ever sets a flag to true and never back to false. Any reset of
		/// the flags therefore has to come from InitializeSections, which runs first.
		/// </summary>
		private void SetSectionValues()
		{
			GetDocument().InitializeSections();

			// Find with searchAllChildren set to true searches every level of the target tree. A
			// result with Length greater than 0 means at least one node carries exactly this name.
			if(myTargetTree.Nodes.Find("Report Cover", true).Length > 0)        
				GetDocument().Sec_Report = true;

			if(myTargetTree.Nodes.Find("Table of Contents", true).Length > 0)
				GetDocument().Sec_TOC = true;

			if(myTargetTree.Nodes.Find("Concise Report", true).Length > 0)
				GetDocument().CONCISEv_Report = true;

			// Some names end in a trailing space, as here. Without that exact space, Find would
			// not match the node and the section would stay off.
			if(myTargetTree.Nodes.Find("A. - Design Criteria ", true).Length > 0)
				GetDocument().CONCISEv_DesCrit = true;

			if(myTargetTree.Nodes.Find("A. - Project Design Parameters and Load Combinations ", true).Length > 0)
				GetDocument().CONCISEv_DesPL = true;

			if(myTargetTree.Nodes.Find("A.1 - Project Design Parameters ", true).Length > 0)
				GetDocument().CONCISEv_DesParam = true;

			if(myTargetTree.Nodes.Find("A.2 - Load Combinations ", true).Length > 0)
				GetDocument().CONCISEv_DesLoad = true;

			// This name is built at run time from SpecificTitle. It only matches if the source
			// tree node was named with the same title.
			if(myTargetTree.Nodes.Find("B. - Design Strip Report " + GetDocument().SpecificTitle , true).Length > 0)
				GetDocument().CONCISEv_Name = true;

			if(myTargetTree.Nodes.Find("B.1 - Geometry", true).Length > 0)
				GetDocument().CONCISEv_Geometry = true;

			if(myTargetTree.Nodes.Find("B.2 - Applied Loads", true).Length > 0)
				GetDocument().CONCISEv_Loads = true;

			// When B.3 is present, each load combination's Draw flag is set to true if a node with
			// the combination's name exists anywhere in the target tree, and to false otherwise.
			// For example, with combinations "Service" and "Strength" and only "Service" in the
			// tree, Service is drawn and Strength is not.
			if(myTargetTree.Nodes.Find("B.3 - Design Moments", true).Length > 0)
			{
				GetDocument().CONCISEv_Moments = true;
				for (int i = 0; i < GetDocument().LoadCombinations.Count; i++)
				{
					CLoadCombination loadCombo = GetDocument().LoadCombinations[i];
					if (myTargetTree.Nodes.Find (loadCombo.Name, true).Length > 0)
					{
							loadCombo.Draw = true;
					}			
					else
					{
						loadCombo.Draw = false;
					}
				}
			}

			if(myTargetTree.Nodes.Find("B.4 - Tendon Profile", true).Length > 0)
				GetDocument().CONCISEv_Tendon = true;

			// This repeats the same loop as B.3 over the same tree, so each Draw value comes out
			// the same whether one or both of B.3 and B.5 are present. If neither is present, Draw
			// is left as it was before this method ran, except for the later Load Combinations
			// block.
			if(myTargetTree.Nodes.Find("B.5 - Stress check / Code check", true).Length > 0)
			{
				GetDocument().CONCISEv_Stress = true;
				for (int i = 0; i < GetDocument().LoadCombinations.Count; i++)
				{
					CLoadCombination loadCombo = GetDocument().LoadCombinations[i];
					if (myTargetTree.Nodes.Find (loadCombo.Name, true).Length > 0)
					{
							loadCombo.Draw = true;
					}			
					else
					{
						loadCombo.Draw = false;
					}
				}
			}
				
			if(myTargetTree.Nodes.Find("B.6 - Rebar Report", true).Length > 0)
				GetDocument().CONCISEv_Rebar = true;

			if(myTargetTree.Nodes.Find("B.7 - Punching Shear", true).Length > 0)
				GetDocument().CONCISEv_Punching = true;

			if(myTargetTree.Nodes.Find("B.8 - Deflection", true).Length > 0)
				GetDocument().CONCISEv_Deflection = true;

			if(myTargetTree.Nodes.Find("B.9 - Quantities", true).Length > 0)
				GetDocument().CONCISEv_Quantities = true;

			// From here the compact tabular group follows. Its numbered headings and subheadings
			// each map to their own Sec_ flag.
			if(myTargetTree.Nodes.Find("Tabular Reports - Compact", true).Length > 0)
				GetDocument().Sec_Tabular_Compact = true;

			if(myTargetTree.Nodes.Find("1 - User Specified General Analysis and Design Parameters", true).Length > 0)
				GetDocument().Sec_1 = true;

			if(myTargetTree.Nodes.Find("2 - Input Geometry", true).Length > 0)
				GetDocument().Sec_2 = true;

			if(myTargetTree.Nodes.Find("2.1 - Principal Span Data of Uniform Spans", true).Length > 0)
				GetDocument().Sec_2_1 = true;

			if(myTargetTree.Nodes.Find("2.2 - Detailed Data for Nonuniform Spans", true).Length > 0)
				GetDocument().Sec_2_2 = true;

			if(myTargetTree.Nodes.Find("2.3 - Effective Width Data of Uniform Spans", true).Length > 0)
				GetDocument().Sec_2_3 = true;

			if(myTargetTree.Nodes.Find("2.4 - Effective Width Data for Non-Uniform Spans", true).Length > 0)
				GetDocument().Sec_2_4 = true;

			if(myTargetTree.Nodes.Find("2.5 - Drop Cap and Drop Panel Data", true).Length > 0)
				GetDocument().Sec_2_5 = true;

			if(myTargetTree.Nodes.Find("2.6 - Transverse Beam Data", true).Length > 0)
				GetDocument().Sec_2_6 = true;

			if(myTargetTree.Nodes.Find("2.7 - Support Width and Column Data", true).Length > 0)
				GetDocument().Sec_2_7 = true;

			if(myTargetTree.Nodes.Find("3 - Input Applied Loading", true).Length > 0)
				GetDocument().Sec_3 = true;

			if(myTargetTree.Nodes.Find("3.1 - Loading As Appears in User's Input Screen", true).Length > 0)
				GetDocument().Sec_3_1 = true;

			if(myTargetTree.Nodes.Find("3.2 - Compiled Loads", true).Length > 0)
				GetDocument().Sec_3_2 = true;

			if(myTargetTree.Nodes.Find("4 - Calculated Section Properties", true).Length > 0)
				GetDocument().Sec_4 = true;

			if(myTargetTree.Nodes.Find("4.1 - Section Properties of Uniform Spans and Cantilevers", true).Length > 0)
				GetDocument().Sec_4_1 = true;

			if(myTargetTree.Nodes.Find("4.2 - Section Properties for Non-Uniform Spans", true).Length > 0)
				GetDocument().Sec_4_2 = true;

			if(myTargetTree.Nodes.Find("5 - Moments, Shears and Reactions", true).Length > 0)
				GetDocument().Sec_5 = true;

			if(myTargetTree.Nodes.Find("5.1 - Span Moments and Shears (Excluding Live Load)", true).Length > 0)
				GetDocument().Sec_5_1 = true;

			if(myTargetTree.Nodes.Find("5.2 - Reactions and Column Moments (Excluding Live Load)", true).Length > 0)
				GetDocument().Sec_5_2 = true;

			if(myTargetTree.Nodes.Find("5.3 - Span Moments and Shears (Live Load)", true).Length > 0)
				GetDocument().Sec_5_3 = true;

			if(myTargetTree.Nodes.Find("5.4 - Reactions and Column Moments (Live Load)", true).Length > 0)
				GetDocument().Sec_5_4 = true;

			if(myTargetTree.Nodes.Find("6 - Moments Reduced to Face of Support", true).Length > 0)
				GetDocument().Sec_6 = true;

			if(myTargetTree.Nodes.Find("6.1 - Reduced Moments at Face of Support (Excluding Live Load)", true).Length > 0)
				GetDocument().Sec_6_1 = true;

			if(myTargetTree.Nodes.Find("6.2 - Reduced Moments at Face of Support (Live Load)", true).Length > 0)
				GetDocument().Sec_6_2 = true;

			if(myTargetTree.Nodes.Find("7 - Selected Post-Tensioning Forces and Tendon Profiles", true).Length > 0)
				GetDocument().Sec_7 = true;

			if(myTargetTree.Nodes.Find("7.1 - Tendon Profile", true).Length > 0)
				GetDocument().Sec_7_1 = true;

			if(myTargetTree.Nodes.Find("7.2 - Selected Post-Tensioning Forces and Tendon Drape", true).Length > 0)
				GetDocument().Sec_7_2 = true;

			if(myTargetTree.Nodes.Find("7.3 - Tendon Extents and Stressing Conditions", true).Length > 0)
				GetDocument().Sec_7_3 = true;

			if(myTargetTree.Nodes.Find("7.4 - Required Minimum Post-Tensioning Forces", true).Length > 0)
				GetDocument().Sec_7_4 = true;

			if(myTargetTree.Nodes.Find("7.5 - Service Stresses", true).Length > 0)
				GetDocument().Sec_7_5 = true;

			if(myTargetTree.Nodes.Find("7.6 - Post-Tensioning Balance Moments, Shears and Reactions", true).Length > 0)
				GetDocument().Sec_7_6 = true;

			if(myTargetTree.Nodes.Find("8 - Factored Moments and Reactions Envelope", true).Length > 0)
				GetDocument().Sec_8 = true;

			if(myTargetTree.Nodes.Find("8.1 - Factored Design Moments (Not Redistributed)", true).Length > 0)
				GetDocument().Sec_8_1 = true;

			if(myTargetTree.Nodes.Find("8.2 - Reactions and Column Moments", true).Length > 0)
				GetDocument().Sec_8_2 = true;

			if(myTargetTree.Nodes.Find("8.3 - Secondary Moments", true).Length > 0)
				GetDocument().Sec_8_3 = true;

			if(myTargetTree.Nodes.Find("8.4 - Factored Design Moments (Redistributed)", true).Length > 0)
				GetDocument().Sec_8_4 = true;

			if(myTargetTree.Nodes.Find("9 - Factored Lateral Moments Envelope", true).Length > 0)
				GetDocument().Sec_9 = true;

			if(myTargetTree.Nodes.Find("9.1 - Input Lateral Moments", true).Length > 0)
				GetDocument().Sec_9_1 = true;

			if(myTargetTree.Nodes.Find("9.2 - Factored Lateral Moments (Not Redistributed)", true).Length > 0)
				GetDocument().Sec_9_2 = true;

			if(myTargetTree.Nodes.Find("9.3 - Factored Lateral Moments (Redistributed)", true).Length > 0)
				GetDocument().Sec_9_3 = true;

			// In the rebar groups, "10.x" and "11.x" titles differ only in their leading number,
			// so that number is what keeps the two groups apart in Find.
			if(myTargetTree.Nodes.Find("10 - Mild Steel (No Redistribution)", true).Length > 0)
				GetDocument().Sec_10 = true;

			if(myTargetTree.Nodes.Find("10.1 - Required Rebar", true).Length > 0)
				GetDocument().Sec_10_1 = true;

			if(myTargetTree.Nodes.Find("10.1.1 - Total Strip Required Rebar", true).Length > 0)
				GetDocument().Sec_10_1_1 = true;

			if(myTargetTree.Nodes.Find("10.1.2 - Column Strip Required Rebar", true).Length > 0)
				GetDocument().Sec_10_1_2 = true;

			if(myTargetTree.Nodes.Find("10.1.3 - Middle Strip Required Rebar", true).Length > 0)
				GetDocument().Sec_10_1_3 = true;

			if(myTargetTree.Nodes.Find("10.2 - Provided Rebar", true).Length > 0)
				GetDocument().Sec_10_2 = true;

			if(myTargetTree.Nodes.Find("10.2.1 - Total Strip Provided Rebar", true).Length > 0)
				GetDocument().Sec_10_2_1 = true;

			if(myTargetTree.Nodes.Find("10.2.2 - Total Strip Steel Disposition", true).Length > 0)
				GetDocument().Sec_10_2_2 = true;

			if(myTargetTree.Nodes.Find("10.2.3 - Column Strip Provided Rebar", true).Length > 0)
				GetDocument().Sec_10_2_3 = true;

			if(myTargetTree.Nodes.Find("10.2.4 - Column Strip Steel Disposition", true).Length > 0)
				GetDocument().Sec_10_2_4 = true;

			if(myTargetTree.Nodes.Find("10.2.5 - Middle Strip Provided Rebar", true).Length > 0)
				GetDocument().Sec_10_2_5 = true;
			
			if(myTargetTree.Nodes.Find("10.2.6 - Middle Strip Steel Disposition", true).Length > 0)
				GetDocument().Sec_10_2_6 = true;

			if(myTargetTree.Nodes.Find("10.3 - Base Reinforcement", true).Length > 0)
				GetDocument().Sec_10_3 = true;

			if(myTargetTree.Nodes.Find("10.3.1 - Isolated bars", true).Length > 0)
				GetDocument().Sec_10_3_1 = true;

			if(myTargetTree.Nodes.Find("10.3.2 - Mesh Reinforcement", true).Length > 0)
				GetDocument().Sec_10_3_2 = true;

			if(myTargetTree.Nodes.Find("11 - Mild Steel (Redistributed)", true).Length > 0)
				GetDocument().Sec_11 = true;

			if(myTargetTree.Nodes.Find("11.1 - Required Rebar", true).Length > 0)
				GetDocument().Sec_11_1 = true;

			if(myTargetTree.Nodes.Find("11.1.1 - Total Strip Required Rebar", true).Length > 0)
				GetDocument().Sec_11_1_1 = true;

			if(myTargetTree.Nodes.Find("11.1.2 - Column Strip Required Rebar", true).Length > 0)
				GetDocument().Sec_11_1_2 = true;

			if(myTargetTree.Nodes.Find("11.1.3 - Middle Strip Required Rebar", true).Length > 0)
				GetDocument().Sec_11_1_3 = true;

			if(myTargetTree.Nodes.Find("11.2 - Provided Rebar", true).Length > 0)
				GetDocument().Sec_11_2 = true;

			if(myTargetTree.Nodes.Find("11.2.1 - Total Strip Provided Rebar", true).Length > 0)
				GetDocument().Sec_11_2_1 = true;

			if(myTargetTree.Nodes.Find("11.2.2 - Total Strip Steel Disposition", true).Length > 0)
				GetDocument().Sec_11_2_2 = true;

			if(myTargetTree.Nodes.Find("11.2.3 - Column Strip Provided Rebar", true).Length > 0)
				GetDocument().Sec_11_2_3 = true;

			if(myTargetTree.Nodes.Find("11.2.4 - Column Strip Steel Disposition", true).Length > 0)
				GetDocument().Sec_11_2_4 = true;

			if(myTargetTree.Nodes.Find("11.2.5 - Middle Strip Provided Rebar", true).Length > 0)
				GetDocument().Sec_11_2_5 = true;
			
			if(myTargetTree.Nodes.Find("11.2.6 - Middle Strip Steel Disposition", true).Length > 0)
				GetDocument().Sec_11_2_6 = true;

			if(myTargetTree.Nodes.Find("12 - Shear Reinforcement", true).Length > 0)
				GetDocument().Sec_12 = true;

			if(myTargetTree.Nodes.Find("12.1 - Shear Calculation Envelope", true).Length > 0)
				GetDocument().Sec_12_1 = true;

			if(myTargetTree.Nodes.Find("13 - Punching Shear Reinforcement", true).Length > 0)
				GetDocument().Sec_13 = true;

			if(myTargetTree.Nodes.Find("13.1 - Critical Section Geometry", true).Length > 0)
				GetDocument().Sec_13_1 = true;

			if(myTargetTree.Nodes.Find("13.2 - Critical Section Stresses", true).Length > 0)
				GetDocument().Sec_13_2 = true;

			if(myTargetTree.Nodes.Find("13.3 - Punching Shear Reinforcement", true).Length > 0)
				GetDocument().Sec_13_3 = true;

			if(myTargetTree.Nodes.Find("14 - Deflections", true).Length > 0)
				GetDocument().Sec_14 = true;

			if(myTargetTree.Nodes.Find("14.1 - Maximum Span Deflections", true).Length > 0)
				GetDocument().Sec_14_1 = true;

			if(myTargetTree.Nodes.Find("15 - Friction, Elongation and Longterm Losses", true).Length > 0)
				GetDocument().Sec_15 = true;

			if(myTargetTree.Nodes.Find("15.1 - Input Parameters", true).Length > 0)
				GetDocument().Sec_15_1 = true;

			if(myTargetTree.Nodes.Find("15.2 - Longterm Losses", true).Length > 0)
				GetDocument().Sec_15_2 = true;

			if(myTargetTree.Nodes.Find("15.3 - Friction and Longterm Loss Calculation", true).Length > 0)
				GetDocument().Sec_15_3 = true;

			// "15.4 - Summary" and "15.6 - Summary" are distinct names because of their numbers,
			// so each one sets only its own flag.
			if(myTargetTree.Nodes.Find("15.4 - Summary", true).Length > 0)
				GetDocument().Sec_15_4 = true;

			if(myTargetTree.Nodes.Find("15.5 - Critical Stress Ratios", true).Length > 0)
				GetDocument().Sec_15_5 = true;

			if(myTargetTree.Nodes.Find("15.6 - Summary", true).Length > 0)
				GetDocument().Sec_15_6 = true;

			if(myTargetTree.Nodes.Find("16 - Unbalanced Moment Reinforcement", true).Length > 0)
				GetDocument().Sec_16 = true;

			if(myTargetTree.Nodes.Find("16.1 - No Redistribution", true).Length > 0)
				GetDocument().Sec_16_1 = true;

			if(myTargetTree.Nodes.Find("16.2 - Redistributed", true).Length > 0)
				GetDocument().Sec_16_2 = true;

			// The detailed tabular group starts here and is keyed the same way as the compact
			// group.
			if(myTargetTree.Nodes.Find("Tabular Reports - Detailed", true).Length > 0)
				GetDocument().Sec_Tabular_Detailed = true;

			if(myTargetTree.Nodes.Find("21 - Tendon Heights", true).Length > 0)
				GetDocument().Sec_21 = true;

			if(myTargetTree.Nodes.Find("22 - Post-Tensioning Balanced Loading", true).Length > 0)
				GetDocument().Sec_22 = true;

			if(myTargetTree.Nodes.Find("23 - Detailed Moments", true).Length > 0)
				GetDocument().Sec_23 = true;

			if(myTargetTree.Nodes.Find("24 - Detailed Shears", true).Length > 0)
				GetDocument().Sec_24 = true;

			if(myTargetTree.Nodes.Find("25 - Factored Moments and Reactions", true).Length > 0)
				GetDocument().Sec_25 = true;

			if(myTargetTree.Nodes.Find("26 - Factored Lateral Moments", true).Length > 0)
				GetDocument().Sec_26 = true;

			if(myTargetTree.Nodes.Find("27 - Detailed Stresses", true).Length > 0)
				GetDocument().Sec_27 = true;

			if(myTargetTree.Nodes.Find("28 - Required Post-Tensioning", true).Length > 0)
				GetDocument().Sec_28 = true;

			if(myTargetTree.Nodes.Find("29 - Detailed Rebar", true).Length > 0)
				GetDocument().Sec_29 = true;

			if(myTargetTree.Nodes.Find("30 - Punching Shear Reinforcement", true).Length > 0)
				GetDocument().Sec_30 = true;

			if(myTargetTree.Nodes.Find("31 - Detailed Friction and Longterm Stress Losses", true).Length > 0)
				GetDocument().Sec_31 = true;

			if(myTargetTree.Nodes.Find("32 - Unbalanced Moment Reinforcement", true).Length > 0)
				GetDocument().Sec_32 = true;

			if(myTargetTree.Nodes.Find("32.1 - No Redistribution", true).Length > 0)
				GetDocument().Sec_32_1 = true;

			if(myTargetTree.Nodes.Find("32.2 - Redistributed", true).Length > 0)
				GetDocument().Sec_32_2 = true;

			if(myTargetTree.Nodes.Find("33 - Investigation Mode", true).Length > 0)
				GetDocument().Sec_33 = true;

			if(myTargetTree.Nodes.Find("33.1 - Moment Capacity", true).Length > 0)
				GetDocument().Sec_33_1 = true;

			if(myTargetTree.Nodes.Find("33.2 - Reinforcement", true).Length > 0)
				GetDocument().Sec_33_2 = true;

			if(myTargetTree.Nodes.Find("33.3 - Deflection", true).Length > 0)
				GetDocument().Sec_33_3 = true;

	
			// Sets only the section flag. The block further down checks the same name again and
			// also marks the combinations.
			if(myTargetTree.Nodes.Find("Load Combinations", true).Length > 0)
			{
				GetDocument().Sec_Load_Combo = true;
			}

			// Graph flags are keyed by short names, and Find matches whole names only. So "Live"
			// matches a node named exactly "Live" and not "5.3 - Span Moments and Shears (Live
			// Load)". Likewise "Deflection" does not match "B.8 - Deflection".
			if(myTargetTree.Nodes.Find("Selfweight", true).Length > 0)
				GetDocument().SWGraph = true;

			if(myTargetTree.Nodes.Find("Super Imposed Dead", true).Length > 0)
				GetDocument().SDLGraph = true;

			if(myTargetTree.Nodes.Find("Live", true).Length > 0)             
				GetDocument().LLGraph = true;

			if(myTargetTree.Nodes.Find("Other", true).Length > 0)
				GetDocument().XLGraph = true;

			if(myTargetTree.Nodes.Find("Prestressing", true).Length > 0)
				GetDocument().PTLGraph = true;

			if(myTargetTree.Nodes.Find("Hyper-Static", true).Length > 0)
				GetDocument().HYPGraph = true;

			if(myTargetTree.Nodes.Find("PT-Force", true).Length > 0)
				GetDocument().PTForceGraph = true;

			if(myTargetTree.Nodes.Find("PT-Profile", true).Length > 0)
				GetDocument().PTHeightGraph = true;

			if(myTargetTree.Nodes.Find("Deflection", true).Length > 0)
				GetDocument().DeflectionGraph = true;

			if(myTargetTree.Nodes.Find("Load Combinations", true).Length > 0)
			{
				GetDocument().Sec_Load_Combo = true;

				// Unlike the B.3 and B.5 loops, this loop only ever sets Draw to true. A
				// combination already turned on there stays on, and one missing from the tree
				// keeps whatever value it had.
				for (int i = 0; i < GetDocument().LoadCombinations.Count; i++)
				{
					CLoadCombination loadCombo = GetDocument().LoadCombinations[i];

					if (myTargetTree.Nodes.Find (loadCombo.Name, true).Length > 0)
					{
						loadCombo.Draw = true;
					}			
				}
			}
			
			// The legend flag is set last. Like every flag here, it depends only on the presence
			// of a node with this exact name.
			if(myTargetTree.Nodes.Find("Legend", true).Length > 0)
				GetDocument().Sec_Legend = true;
		}
	}
}
