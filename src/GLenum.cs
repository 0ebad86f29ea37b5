    /// <summary>
    /// OpenGL API のブレンディング係数を表します。
    /// <para>GLenum - OpenGL API の列挙型です。</para>
    /// </summary>
	public enum GLenum
	{
		/// <summary>
		/// 0 を表す値です。
		/// </summary>
		GL_ZERO,
		/// <summary>
		/// 1 を表す値です。
		/// </summary>
		GL_ONE,
		/// <summary>
		/// ブレンディング係数 (S_r, S_g, S_b) ベクトルである値です。
		/// </summary>
		GL_SRC_COLOR,
		/// <summary>
		/// 1 - (S_r, S_g, S_b) ベクトルを表す値です。
		/// </summary>
		GL_ONE_MINUS_SRC_COLOR,
		/// <summary>
		/// ブレンディング係数 (S_a, S_a, S_a, S_a) ベクトルである値です。
		/// </summary>
		GL_SRC_ALPHA,
		/// <summary>
		/// 1 - (S_a, S_a, S_a, S_a) ベクトルを表す値です。
		/// </summary>
		GL_ONE_MINUS_SRC_ALPHA,
		/// <summary>
		/// ブレンディング係数 (D_a, D_a, D_a, D_a) ベクトルである値です。
		/// </summary>
		GL_DST_ALPHA,
		/// <summary>
		/// 1 - (D_a, D_a, D_a, D_a) ベクトルを表す値です。
		/// </summary>
		GL_ONE_MINUS_DST_ALPHA,
		/// <summary>
		/// ブレンディング係数 (D_r, D_g, D_b) ベクトルである値です。
		/// </summary>
		GL_DST_COLOR,
		/// <summary>
		/// 1 - (D_r, D_g, D_b) ベクトルを表す値です。
		/// </summary>
		GL_ONE_MINUS_DST_COLOR,
		/// <summary>
		/// 影響を受けるソースカラーのブレンディング係数を表す値です。
		/// </summary>
		GL_SRC_ALPHA_SATURATE,
	}
