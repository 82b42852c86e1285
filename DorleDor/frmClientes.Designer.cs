namespace DorleDor
{
    partial class frmClientes
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.dgvClientes = new System.Windows.Forms.DataGridView();
            this.btnCerrar = new System.Windows.Forms.Button();
            this.btnSubirClientesLector = new System.Windows.Forms.Button();
            this.btnBorrarDatosPlaca = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClientes)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvClientes
            // 
            this.dgvClientes.AllowUserToAddRows = false;
            this.dgvClientes.AllowUserToDeleteRows = false;
            this.dgvClientes.AllowUserToResizeRows = false;
            this.dgvClientes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvClientes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvClientes.Location = new System.Drawing.Point(12, 31);
            this.dgvClientes.Name = "dgvClientes";
            this.dgvClientes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvClientes.Size = new System.Drawing.Size(666, 285);
            this.dgvClientes.TabIndex = 0;
            // 
            // btnCerrar
            // 
            this.btnCerrar.Location = new System.Drawing.Point(556, 322);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new System.Drawing.Size(122, 33);
            this.btnCerrar.TabIndex = 1;
            this.btnCerrar.Text = "Cerrar";
            this.btnCerrar.UseVisualStyleBackColor = true;
            this.btnCerrar.Click += new System.EventHandler(this.btnCerrar_Click);
            // 
            // btnSubirClientesLector
            // 
            this.btnSubirClientesLector.Location = new System.Drawing.Point(328, 322);
            this.btnSubirClientesLector.Name = "btnSubirClientesLector";
            this.btnSubirClientesLector.Size = new System.Drawing.Size(174, 33);
            this.btnSubirClientesLector.TabIndex = 2;
            this.btnSubirClientesLector.Text = "Subir Clientes";
            this.btnSubirClientesLector.UseVisualStyleBackColor = true;
            this.btnSubirClientesLector.Click += new System.EventHandler(this.btnSubirClientesLector_Click);
            // 
            // btnBorrarDatosPlaca
            // 
            this.btnBorrarDatosPlaca.Location = new System.Drawing.Point(134, 322);
            this.btnBorrarDatosPlaca.Name = "btnBorrarDatosPlaca";
            this.btnBorrarDatosPlaca.Size = new System.Drawing.Size(174, 33);
            this.btnBorrarDatosPlaca.TabIndex = 3;
            this.btnBorrarDatosPlaca.Text = "Borrar Datos Placa";
            this.btnBorrarDatosPlaca.UseVisualStyleBackColor = true;
            this.btnBorrarDatosPlaca.Click += new System.EventHandler(this.btnBorrarDatosPlaca_Click);
            // 
            // frmClientes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 367);
            this.ControlBox = false;
            this.Controls.Add(this.btnBorrarDatosPlaca);
            this.Controls.Add(this.btnSubirClientesLector);
            this.Controls.Add(this.btnCerrar);
            this.Controls.Add(this.dgvClientes);
            this.Name = "frmClientes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Clientes";
            this.Load += new System.EventHandler(this.frmClientes_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvClientes)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.DataGridView dgvClientes;
        private System.Windows.Forms.Button btnCerrar;
        private System.Windows.Forms.Button btnSubirClientesLector;
        private System.Windows.Forms.Button btnBorrarDatosPlaca;
    }
}
